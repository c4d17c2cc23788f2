/*
 * Shows the active scan mode in a combo box, lets the user change it, and offers sequential,
 * best-focus and stage-mode (tile scan, mark-and-find) toolbar buttons. From all of these it
 * builds the list of acquisition modules the GUI should show. The constructor registers one
 * observer on many server and GUI state nodes, and OnUpdateObserver sends each change to the
 * matching Update helper. UpdateAllModules is the hub: it maps the characters of m_ScanMode to
 * module IDs through m_ModuleList, adds entries for checked stage, best-focus and sequential
 * states, and writes the list to AquisitionMode. The constructor's call order matters, because
 * UpdateAllModules and the layout code read m_ModuleList, m_ScanMode and all three toolbars.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.GUI;
using VelmeTro.SubControls;
using SoftwarePatterns;
using GUISubject;
using HWServerConnection;
using VelmeTro.General;
using GUISubject.Commands;
using ResLibrary;
using BRABETIX;

namespace LASLife.Modules
{

	/// <summary>Defines the available modes </summary>
	/// <remarks><para>Defines the available modes for XZ or ZT scan depending on the ScanResult </para>
	/// </remarks>
	///  
	public class ModuleScanMode : VelmeTro.GUI.LMSControlPanel
	{
		#region Attributes

		/// <summary>
		/// Single observer for every node registered in the constructor; OnUpdateObserver asks it
		/// which entries changed, and it is disposed in Dispose.
		/// </summary>
		private SoftwarePatterns.IObserver				m_Observer			= null;
		/// <summary>
		/// Scan mode string currently shown and used. UpdateAllModules tests each m_ModuleList key
		/// as a substring of it, so one mode string can select several modules.
		/// </summary>
		private String									m_ScanMode			= "";
		/// <summary>
		/// Mode strings read from the ScanModeList node. They fill the combo box, and CheckScanMode
		/// uses them to decide whether m_ScanMode is valid.
		/// </summary>
		private System.Array							m_ScanModeList		= null;    
		
		/// <summary>
		/// ScanModeModules entries pairing a scan mode substring with a module ID; built once by
		/// CreateModuleList and only read afterwards.
		/// </summary>
		private System.Collections.ArrayList			m_ModuleList		= null;

		
		/// <summary>
		/// Controls created by the Create* methods below; the update and layout methods read them,
		/// so they must exist before any Update call runs.
		/// </summary>
		private VelmeTro.GUI.LMSComboBox		m_ComboBoxScanModes		= null;
		private VelmeTro.GUI.LMSToolBar		m_ToolBarSequential		= null;
		private VelmeTro.GUI.LMSToolBar		m_ToolBarBestFocus		= null;
		private VelmeTro.GUI.LMSToolBar		m_ToolBarStageMode		= null;

		/// <summary>
		/// Help bitmap loaded in InitControl.
		/// </summary>
		protected Bitmap				m_Bitmap_help								= null;


		/// <summary>
		/// Each enabler is built around one control in the Create* methods and kept in these fields
		/// for the panel's lifetime.
		/// </summary>
		private	ScanDependentEnabler		m_EnablerScanModes		= null;
		private	ScanDependentEnabler		m_EnablerSequential		= null;
		private	ScanDependentEnabler		m_EnablerBestFocus		= null;

		#endregion

		#region construction / destruction

		/// <summary>
		/// Wires the observer first, then builds the data and controls, and finally runs the Update
		/// methods once so the initial state matches the server nodes.
		/// </summary>
		public ModuleScanMode() : base()
		{
			
			// Observer named after the panel; every node it should report on is registered below.
			m_Observer = SubjectManager.CreateObserver("ModuleScanMode");
			
			// The handler is attached before any Register call, so changes reported to the
			// observer go to OnUpdateObserver.
			m_Observer.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler(this.OnUpdateObserver);
			
			m_Observer.Register( ServerStateNode_Root.Instance.Acquire.ActiveScanMode);
			m_Observer.Register( ServerStateNode_Root.Instance.Acquire.ScanModeList);
			
			m_Observer.Register( ServerStateNode_Root.Instance.Stage.CanDoStage);
			m_Observer.Register( ServerStateNode_Root.Instance.Stage.CanDoMarkAndFind);
			m_Observer.Register( ServerStateNode_Root.Instance.Stage.CanDoTileScan);
			
			m_Observer.Register( ServerStateNode_Root.Instance.Acquire.ATL.ATLMode);
			// CurrentBlock is cast to reach its Type node; if it is not a
			// ServerStateNode_ATL_BlockInfo, the cast throws and construction fails.
			m_Observer.Register( ( (ServerStateNode_ATL_BlockInfo)ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock ).Type);
			
			m_Observer.Register( GUISubjectNode.Instance.MarkAndFindState);
			m_Observer.Register( GUISubjectNode.Instance.BioMappingState);
			m_Observer.Register( GUISubjectNode.Instance.SequentialState);
			m_Observer.Register( ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoSequential);
			m_Observer.Register( ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.IsSeriesScanAutofocusActive);
			m_Observer.Register( ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.CanDoSeriesScanAutofocus);

			m_Observer.Register( ServerStateNode_Root.Instance.Acquire.WellPlateScreening.IsWellPlateScreeningActive);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSelectedElementID);
			
			// Order matters. CreateScanModeList runs before the combo box exists, so its call to
			// CreateAllModes fills nothing. CreateAllModes fills the combo box later, once the
			// combo and all toolbars exist.
			CreateModuleList();
			CreateScanModeList();
			InitControl();
			CreateComboBox();
			CreateToolBarSequential();
			CreateBestFocusToolBar();
			CreateToolBarStageMode();
			// Second pass of CreateAllModes, now with m_ComboBoxScanModes created, so the items
			// are added and the active mode is selected.
			CreateAllModes();

			// Initial sync: caption and selection, best-focus button, published module list, then
			// the sequential button. The last two also relayout through ResizeControls.
			SetScanMode();
			UpdateBestFocusControl();
			UpdateAllModules();
			UpdateSequentialControl();
		}

		/// <summary>releases the resources. </summary>
		protected override void Dispose( bool disposing )
		{
			// Releases the observer before the base control disposes.
			if( m_Observer!=null)
				((System.IDisposable)m_Observer).Dispose();

			base.Dispose( disposing );
		}
		#endregion

		#region observer
		/// <summary>An ' event ' occurred somewhere in the components you are observing. </summary>
		/// <remarks>
		/// if HasEntryChanged is true and the ActiveScanMode only 
		/// the scan mode changed in the lsm configuration
		/// If the scan mode list has been updated in the lsm configuration it will refresh.
		/// </remarks>
		/// <param name="sender">The reference to the observer</param>
		/// <param name="e">the event args</param>
		private void OnUpdateObserver( object sender, EventArgs e )
		{			
			// Each block below is checked on its own, so one notification can trigger several
			// updates, in the order written here.
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.IsSeriesScanAutofocusActive))
			{
				UpdateBestFocusControl();
			}
			
			// CreateScanModeList re-reads the active mode as well as the list, and refills the
			// combo box.
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ScanModeList) )
				CreateScanModeList();
			
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ActiveScanMode) )
			{
				// The new mode is copied into m_ScanMode before SetScanMode and UpdateAllModules
				// run, because both read that field instead of the node.
				m_ScanMode = (System.String)ServerStateNode_Root.Instance.Acquire.ActiveScanMode.Get();
				SetScanMode();
				UpdateTileScanMode();
				UpdateAllModules();
			}
			//WellPlateScreeningProtocol
			if (m_Observer.HasEntryChanged( ServerStateNode_Root.Instance.Acquire.WellPlateScreening.IsWellPlateScreeningActive ) )
			{
				UpdateTileScanMode();
			}
			
			// The ATL mode decides whether the sequential button is enabled or checked and whether
			// it is laid out, and it changes the sequential entry in the module list.
			if ( m_Observer.HasEntryChanged( ServerStateNode_Root.Instance.Acquire.ATL.ATLMode ) )
			{
				UpdateSequentialControl();
				UpdateBestFocusControl();
				UpdateAllModules();
			}
			
			// A change of the current block type or the selected sequence element can change
			// whether ModuleSequentialScan is published (StackedTime blocks), so the module list
			// is rebuilt.
			if ( m_Observer.HasEntryChanged( ((ServerStateNode_ATL_BlockInfo)ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock).Type )
				||	m_Observer.HasEntryChanged( ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSelectedElementID ) )
			{	
				UpdateSequentialControl();
				UpdateAllModules();
			}
			
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Stage.CanDoStage))
			{
				// Stage capability lost: any checked stage button is unchecked, and the tile scan
				// and mark-and-find GUI states are cleared, so no stage module stays published.
				Boolean CanDoStage = (Boolean) ServerStateNode_Root.Instance.Stage.CanDoStage.Get();
				m_ToolBarStageMode.Enabled	= CanDoStage;
				m_ToolBarStageMode.Visible	= CanDoStage;
				m_ToolBarStageMode.Visible  = ! ServerStateNode_Root.Instance.Acquire.WellPlateScreening.IsWellPlateScreeningActive.Value;
				foreach( ToolBarBtn btn in m_ToolBarStageMode.Buttons) 
				{
					if( btn.CheckState == true && !CanDoStage )
					{
						btn.CheckState = false;
					}
				}
				if(! CanDoStage)
				{
					GUISubjectNode.Instance.BioMappingState.Set(false);
					GUISubjectNode.Instance.MarkAndFindState.Set(false);
					
					// Every write to a GUI node in this file is followed by m_Observer.Update().
					m_Observer.Update();
				}
				UpdateAllModules();
			}
			
			
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Stage.CanDoTileScan)
			    || m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Stage.CanDoMarkAndFind) 
			   )
			{
				// Button index 0 is tile scan and index 1 is mark-and-find, as set in
				// CreateToolBarStageMode. Each button is unchecked when its capability is gone,
				// enabled per capability, and its check state is copied into the matching GUI
				// node.
				Boolean CanDoTileScan	= (Boolean) ServerStateNode_Root.Instance.Stage.CanDoTileScan.Get();
				Boolean CanDoMarkAndFind= (Boolean) ServerStateNode_Root.Instance.Stage.CanDoMarkAndFind.Get();
				
				m_ToolBarStageMode.Enabled	= (CanDoTileScan || CanDoMarkAndFind);
				m_ToolBarStageMode.Visible = CanDoTileScan || CanDoMarkAndFind;
				m_ToolBarStageMode.Visible  = ! ServerStateNode_Root.Instance.Acquire.WellPlateScreening.IsWellPlateScreeningActive.Value;

				foreach( ToolBarBtn btn in m_ToolBarStageMode.Buttons) 
				{
					if( btn.Index == 0 )
					{
						if( !CanDoTileScan )
						{
							btn.CheckState = false;
						}
						btn.Enabled = CanDoTileScan;
						GUISubjectNode.Instance.BioMappingState.Set(btn.CheckState);
						m_Observer.Update();
					}
					if( btn.Index == 1	)
					{
						if( !CanDoMarkAndFind )
						{
							btn.CheckState = false;
						}
						btn.Enabled = CanDoMarkAndFind;
						GUISubjectNode.Instance.MarkAndFindState.Set(btn.CheckState);
						m_Observer.Update();
					}
				}
				UpdateAllModules();
			}
			
			
			// These nodes can also be set from outside this panel, so the button check marks are
			// re-read from them.
			if (m_Observer.HasEntryChanged(GUISubjectNode.Instance.BioMappingState)
			    || m_Observer.HasEntryChanged(GUISubjectNode.Instance.MarkAndFindState)
			   )
			{
				UpdateStageModeButtons();
			}
			
			// The sequential button's enabled state depends on CanDoSequential as well as on the
			// ATL mode.
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoSequential))
			{
				UpdateSequentialControl();
			}
			
			// The best-focus button is re-enabled and re-checked from the autofocus nodes.
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.CanDoSeriesScanAutofocus))
			{
				UpdateBestFocusControl();
			}
		}
		#endregion

		#region event handler

		/// <summary>Called when pressing a on the tool bar. </summary>
		/// <param name="sender">The reference to the tool bar sender object.</param>
		/// <param name="e">The event args of the button.</param>
		private void m_ToolBarBestFocus_ButtonClick(Object sender, EventArgs e)
		{
			// Click is wired to the button itself (see CreateBestFocusToolBar), so sender is the
			// ToolBarBtn. If the cast gave null, the resulting exception would be caught and
			// traced here.
			try
			{
				ToolBarBtn button = sender as ToolBarBtn;
				// The button's new check state is written straight to the server's series-scan
				// autofocus flag; the published list is then rebuilt with or without
				// ModuleAutoFocus.
				ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.IsSeriesScanAutofocusActive.Set(button.CheckState);
				
				UpdateAllModules();
			}
			catch(Exception exc)
			{
				DebugTracer tr = new DebugTracer();
				tr.Write(exc);
				tr.Trace();
			}
		}
		
		private void m_ToolBarSequential_ButtonClick(Object sender, EventArgs e)
		{
			// The toolbar passes the clicked button in its own event args type. The tag check
			// limits the handler to the sequential button.
			LMSToolBar.ToolBarBtnClickEventArgs eventArgs	= e as LMSToolBar.ToolBarBtnClickEventArgs;
			ToolBarBtn	button								= eventArgs.Button;
			string		tag									= button.Tag as string;
			
			if (string.Compare(tag, "ModuleSequentialScan")==0)
			{
				// An unchecked state after the click means sequential is being switched off.
				// Before that, the user is asked whether to save the current setting, with "No" as
				// the default button.
				if (!button.CheckState)
				{
					if (RALVONOMessageBox.Show("Do you want to save the current sequential setting ?", "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
					{
						SaveSequentialSetting();
					}
				}
				// The command gets the button's current check state, so the same code path both
				// activates and deactivates.
				Command_ActivateNonATLSequential cmdScanner = new Command_ActivateNonATLSequential();
				cmdScanner.bActivate = button.CheckState;
				cmdScanner.Do();
			}
		}

		/// <summary>Called when pressing a on the tool bar. </summary>
		/// <param name="sender">The reference to the tool bar sender object.</param>
		/// <param name="e">The event args of the button.</param>
		private void m_ToolBarStageMode_ButtonClick(System.Object sender, System.EventArgs e)
		{
			// Stage buttons are mutually exclusive. Checking one clears the other, so at most one
			// stage module is published. Unchecking a button leaves the others as they are.
			LMSToolBar.ToolBarBtnClickEventArgs eventArgs	= e as LMSToolBar.ToolBarBtnClickEventArgs;
			ToolBarBtn	button								= eventArgs.Button;
			
			foreach(ToolBarBtn btn in m_ToolBarStageMode.Buttons) 
			{
				if( button.CheckState && button != btn)
				{
					btn.CheckState = false;
				}
			}
			UpdateAllModules();
		}


		/// <summary>Called when the index of the scan modus comboBox has changed. </summary>
		/// <param name="sender">The reference to the ComboBox sender object</param>
		/// <param name="e">The event args of the button.</param>
		private void m_ComboBoxScanModes_SelectedIndexChanged( object sender, EventArgs e )
		{				
			// m_ScanMode is changed tentatively. Only if the new value is in m_ScanModeList is the
			// scan mode command sent; otherwise the old value is restored. With SelectedIndex -1
			// the field keeps its old value, and that value is checked and re-sent.
			try
			{
				String oldScanMode = m_ScanMode;
				if( m_ComboBoxScanModes.SelectedIndex >= 0 )
				{
					m_ScanMode = ( String ) m_ComboBoxScanModes.Items[ m_ComboBoxScanModes.SelectedIndex];
				}
				if( CheckScanMode())
				{
					CommandScanner_ScanMode cmdScanner	= new CommandScanner_ScanMode();
					cmdScanner.ScanMode					= m_ScanMode;
					cmdScanner.Do();

							
					// UpdateAllModules runs before SetScanMode: the module list is published
					// first, then the caption and combo selection are refreshed.
					UpdateAllModules();
					SetScanMode();
				}
				else
				{
					// revert to previous scan mode...
					m_ScanMode = oldScanMode;
				}

			}
			catch(Exception exc)
			{
				DebugTracer tr = new DebugTracer();
				tr.Write(exc);
				tr.Trace();
			}
		}

		#endregion

		#region general

		/// <summary>Is called when the control is resized. </summary>
		/// <param name="e">The eventargs </param>
		protected override void OnResize(EventArgs e)
		{
			// Relayout is skipped while the base class animation flag is set.
			base.OnResize (e);
			if( !base.m_bDoAnimation )
				ResizeControls();
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			// Each time visibility changes, the stage toolbar is hidden if well plate screening is
			// active.
			base.OnVisibleChanged (e);

			m_ToolBarStageMode.Visible = !ServerStateNode_Root.Instance.Acquire.WellPlateScreening.IsWellPlateScreeningActive.Value;
		}


		#endregion

		#region GUI controls


		/// <summary>Initial creation of all controls and their arrangement. </summary>
		/// <remarks>
		/// the control is filled with 
		/// Several buttons,a combobox
		/// </remarks>
		protected void InitControl()
		{
			// The caption here is the bare resource text; SetScanMode later appends ": " and the
			// mode.
			this.Text			= ResObj.Instance.GetString("ID_ModuleScanMode_Caption");
			this.Name			= "ModuleScanMode";
			this.HelpIcon		= true;
			this.m_Bitmap_help	= ResObj.Instance.GetBitmap("ID_Bitmap_Chain");
			// Clicking the help icon goes to ModuleScanMode_HelpClicked, which publishes this.Name
			// as the help ID.
			this.HelpClicked	+=	new EventHandler( this.ModuleScanMode_HelpClicked );
		}

		/// <summary>Create the combo box to choose the available scan modes. </summary>
		/// <remarks>This combo box will be filled according to the available scan modes.</remarks> 
		protected void CreateComboBox()
		{			
			// Read-only combo at (20, 32), 80 wide. Its Right edge is the anchor for the toolbar
			// layout in ResizeControls.
			this.m_ComboBoxScanModes							= new LMSComboBox();
			this.m_ComboBoxScanModes.Name						= "m_ComboBoxScanModes";
			this.m_ComboBoxScanModes.ReadOnly					= true;
			this.m_ComboBoxScanModes.Location					= new System.Drawing.Point( 20	, 32 );
			this.m_ComboBoxScanModes.Size						= new System.Drawing.Size( 80	, 23 );
			this.m_ComboBoxScanModes.MaxDropDownItem			= 20;
			// Only SelectionChangeComitted is handled, so selection changes made by code in
			// SetScanMode or CreateAllModes do not go through the change handler.
			this.m_ComboBoxScanModes.SelectionChangeComitted	+= new EventHandler(this.m_ComboBoxScanModes_SelectedIndexChanged);
			m_EnablerScanModes									= new ScanDependentEnabler(m_ComboBoxScanModes);

			this.Controls.Add(this.m_ComboBoxScanModes);
		}

		/// <summary> Create the sequential toolbar. </summary>
		protected void CreateToolBarSequential()
		{
			// One-button toolbar. The button's tag "ModuleSequentialScan" is what the click
			// handler checks, and it must stay at Buttons[0] for UpdateSequentialControl.
			ToolTip tooltip									= new System.Windows.Forms.ToolTip();			
			ToolBarBtn btnSequential						= new VelmeTro.SubControls.ToolBarBtn();

			//
			// toolBarBtnSequential
			//
			btnSequential.Style								= ToolBarBtnStyle.Symbol;
			btnSequential.Text								= "";
			btnSequential.DataString						= "seq.";
			btnSequential.Index								= 0;
			btnSequential.Image								= ResObj.Instance.GetBitmap("ID_ICON_SEQUENZ_24x24");
			btnSequential.DisabledImage						= ResObj.Instance.GetBitmap("ID_ICON_SEQUENZ_24x24_DISABLED");
			btnSequential.Tag								= "ModuleSequentialScan";
			// Initial enabled state only; UpdateSequentialControl later also requires a suitable
			// ATL mode.
			btnSequential.Enabled							= (bool)(ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoSequential.Get());

			tooltip.SetToolTip(btnSequential, ResObj.Instance.GetString("ID_ToolTip_SequentialScan"));
			tooltip.Active									= true;

			//
			// toolBarSequential
			//
			this.m_ToolBarSequential						= new VelmeTro.GUI.LMSToolBar();
			m_ToolBarSequential.DarkShadow					= true;
			this.m_ToolBarSequential.Name					= "m_ToolBarSequential";
			this.m_ToolBarSequential.Buttons.AddRange(new VelmeTro.SubControls.ToolBarBtn[] {btnSequential});
			this.m_ToolBarSequential.Controls.AddRange(new System.Windows.Forms.Control[] {btnSequential});
			this.m_ToolBarSequential.Font					= FontHelper.GetUnivers57Font(8f, FontStyle.Bold);
			this.m_ToolBarSequential.Size					= new System.Drawing.Size(37, 37);
			this.m_ToolBarSequential.Columns				= 1;
			this.m_ToolBarSequential.Rows					= 1;
			this.m_ToolBarSequential.ButtonClick			+= new EventHandler(this.m_ToolBarSequential_ButtonClick);

			m_EnablerSequential								= new ScanDependentEnabler(m_ToolBarSequential);
			
			this.Controls.Add(this.m_ToolBarSequential);
		}
		
		/// <summary> Create the BestFocus toolbar. </summary>
		private void CreateBestFocusToolBar()
		{
			// One-button toolbar. UpdateAllModules and UpdateBestFocusControl read the button as
			// Buttons[0], even though its Index is 1.
			ToolTip tooltip									= new System.Windows.Forms.ToolTip();			
			ToolBarBtn btnSeriesScan						= new VelmeTro.SubControls.ToolBarBtn();
			//
			// toolBarBtnSeriesScan
			//
			btnSeriesScan.Style								= ToolBarBtnStyle.Symbol;
			btnSeriesScan.Text								= "";
			btnSeriesScan.Index								= 1;
			btnSeriesScan.Image								= ResObj.Instance.GetBitmap("ID_ICON_BESTFOCUS_24x24");
			btnSeriesScan.DisabledImage						= ResObj.Instance.GetBitmap("ID_ICON_BESTFOCUS_24x24_DISABLED");
			btnSeriesScan.Tag								= "ModuleAutoFocus";
			// The initial state comes from CanDoAutoFocus. UpdateBestFocusControl, run right after
			// construction, replaces it with CanDoSeriesScanAutofocus.
			btnSeriesScan.Enabled							= (bool)(ServerStateNode_Root.Instance.Acquire.CanDoAutoFocus.Get());

			tooltip.SetToolTip(btnSeriesScan, ResObj.Instance.GetString("ID_ToolTip_BestFocus"));
			tooltip.Active									= true;

			//
			// toolBarBestFocus
			//
			this.m_ToolBarBestFocus							= new VelmeTro.GUI.LMSToolBar();
			m_ToolBarBestFocus.DarkShadow					= true;
			this.m_ToolBarBestFocus.Name					= "m_ToolBarBestFocus";
			this.m_ToolBarBestFocus.Buttons.AddRange(new VelmeTro.SubControls.ToolBarBtn[] {btnSeriesScan});
			this.m_ToolBarBestFocus.Controls.AddRange(new System.Windows.Forms.Control[] {btnSeriesScan});
			this.m_ToolBarBestFocus.Font					= FontHelper.GetUnivers57Font(8f, FontStyle.Bold);
			this.m_ToolBarBestFocus.Size					= new System.Drawing.Size(37, 37);
			this.m_ToolBarBestFocus.Columns					= 1;
			this.m_ToolBarBestFocus.Rows					= 1;

			m_EnablerBestFocus								= new ScanDependentEnabler(m_ToolBarBestFocus);
			
			// The handler is attached to the button's Click, not the toolbar's ButtonClick, which
			// is why its handler casts sender rather than the event args.
			btnSeriesScan.Click								+= new EventHandler(this.m_ToolBarBestFocus_ButtonClick);
			this.m_ToolBarBestFocus.Visible					= true;
			
			this.Controls.Add(this.m_ToolBarBestFocus);
		}

		/// <summary> Create the StageMode toolbar. </summary>
		protected void CreateToolBarStageMode()
		{
			// Two-button toolbar. Index 0 (tile scan) and index 1 (mark-and-find) are what
			// OnUpdateObserver, UpdateStageModeButtons and UpdateAllModules match on. The tags are
			// the module IDs published when a button is checked.
			ToolTip tooltip									= new System.Windows.Forms.ToolTip();			
			ToolBarBtn btnTileScan							= new VelmeTro.SubControls.ToolBarBtn();
			ToolBarBtn btnMarkAndFind						= new VelmeTro.SubControls.ToolBarBtn();
			this.m_ToolBarStageMode							= new VelmeTro.GUI.LMSToolBar();
			m_ToolBarStageMode.DarkShadow					= true;
			this.m_ToolBarStageMode.Name					= "m_ToolBarStageMode";
			this.m_ToolBarStageMode.Buttons.AddRange(new VelmeTro.SubControls.ToolBarBtn[] {btnTileScan, btnMarkAndFind});			
			this.m_ToolBarStageMode.Controls.AddRange(new System.Windows.Forms.Control[] {btnTileScan, btnMarkAndFind});			
			this.m_ToolBarStageMode.Font					= FontHelper.GetUnivers57Font(8f, FontStyle.Bold);
			this.m_ToolBarStageMode.Size					= new System.Drawing.Size(75, 37);
			this.m_ToolBarStageMode.Columns					= 2;
			this.m_ToolBarStageMode.Rows					= 1;
			this.m_ToolBarStageMode.ButtonClick				+= new EventHandler(this.m_ToolBarStageMode_ButtonClick);

			Boolean CanDoTileScan							= (Boolean) ServerStateNode_Root.Instance.Stage.CanDoTileScan.Get();
			Boolean CanDoMarkAndFind						= (Boolean) ServerStateNode_Root.Instance.Stage.CanDoMarkAndFind.Get();
			//
			// toolBarBtnTileScan
			//
			btnTileScan.Style								= ToolBarBtnStyle.Symbol;
			btnTileScan.Text								= "";
			btnTileScan.Index								= 0;
			btnTileScan.Image								= ResObj.Instance.GetBitmap( "ID_ICON_STAGE_TILE_SCAN_24x24");
			btnTileScan.CheckState							= false;
			btnTileScan.Enabled								= CanDoTileScan;
			btnTileScan.Tag									= "ModuleStageTileScan";
			tooltip.SetToolTip(btnTileScan, ResObj.Instance.GetString("ID_ToolTip_StartBiomapping"));
			tooltip.Active									= true;
			
			//
			// toolBarBtnMarkAndFind
			//
			btnMarkAndFind.Style							= ToolBarBtnStyle.Symbol;
			btnMarkAndFind.Text								= "";
			btnMarkAndFind.Index							= 1;
			btnMarkAndFind.Image							= ResObj.Instance.GetBitmap( "ID_ICON_STAGE_MARK_FIND_24x24");
			btnMarkAndFind.CheckState						= false;
			btnMarkAndFind.Enabled							= CanDoMarkAndFind;
			btnMarkAndFind.Tag								= "ModuleStageMarkandFind";
			tooltip.SetToolTip(btnMarkAndFind, ResObj.Instance.GetString("ID_ToolTip_StartMarkAndFind"));
			tooltip.Active									= true;

			this.Controls.Add(this.m_ToolBarStageMode);
			
			// Enabled requires stage support plus at least one of tile scan or mark-and-find.
			m_ToolBarStageMode.Enabled						= (Boolean)(ServerStateNode_Root.Instance.Stage.CanDoStage.Get()) && (CanDoTileScan || CanDoMarkAndFind);
			m_ToolBarStageMode.Visible						= (Boolean)(ServerStateNode_Root.Instance.Stage.CanDoStage.Get()) && (CanDoTileScan || CanDoMarkAndFind);
			m_ToolBarStageMode.Visible						= ! ServerStateNode_Root.Instance.Acquire.WellPlateScreening.IsWellPlateScreeningActive.Value;
		}

		/// <summary> Fills the combo box with all available scan modes. </summary>
		protected void CreateAllModes()
		{
			// Loads the list on demand if it is missing. With no combo box yet, nothing is filled.
			if( m_ScanModeList == null )
				CreateScanModeList();				
			
			if( m_ComboBoxScanModes != null)
			{
				// Refill from scratch. Only an item equal to m_ScanMode is selected; if none
				// matches, the combo box keeps whatever SelectedIndex it has after Clear.
				m_ComboBoxScanModes.Items.Clear();
				int i = 0;
				foreach( String scanModus in m_ScanModeList)
				{	
					m_ComboBoxScanModes.Items.Add( scanModus );
					if( scanModus == m_ScanMode)
						m_ComboBoxScanModes.SelectedIndex = i;
					i++;
				}
			}				
		}

		/// <summary> Reads the available scan modes and the active scan mode. </summary>
		protected void CreateScanModeList()
		{
			// Reads both the list and the active mode, then refills the combo box. Selection and
			// caption are left to SetScanMode.
			m_ScanModeList	= (System.Array) ServerStateNode_Root.Instance.Acquire.ScanModeList.Get();
			m_ScanMode		= (System.String)ServerStateNode_Root.Instance.Acquire.ActiveScanMode.Get();
			CreateAllModes();
		}
		
		/// <summary>creates a list containing all scanmodes and the corresponding modules</summary>
		/// <remarks> 
		/// needed to identify the used modules
		/// </remarks>
		protected void CreateModuleList()
		{
			// Keys are substrings searched for in m_ScanMode. "x" and "y" both map to
			// ModuleXYScan, and the duplicate is dropped in UpdateAllModules by
			// ContainsVisibleModules.
			m_ModuleList							= new ArrayList();
			
			ScanModeModules module					= new ScanModeModules();
			module.ScanMode							= "x";
			module.ModuleID							= "ModuleXYScan";
			m_ModuleList.Add(module);
			
			module									= new ScanModeModules();
			module.ScanMode							= "y";
			module.ModuleID							= "ModuleXYScan";			
			m_ModuleList.Add(module);
			

			module									= new ScanModeModules();
			module.ScanMode							= "z";
			module.ModuleID							= "ModuleZScan";
			m_ModuleList.Add(module);

			module									= new ScanModeModules();
			module.ScanMode							= "t";
			module.ModuleID							= "ModuleTScan";
			m_ModuleList.Add(module);

			module									= new ScanModeModules();
			module.ScanMode							= "λ";
			module.ModuleID							= "ModuleLambdaScan";
			m_ModuleList.Add(module);

			module									= new ScanModeModules();
			module.ScanMode							= "Λ";
			module.ModuleID							= "ModuleLambdaScanLarge";
			m_ModuleList.Add(module);

			module									= new ScanModeModules();
			// Two-character key. UpdateAllModules prefers it over the single λ and Λ keys when the
			// mode contains "Λλ".
			module.ScanMode							= "Λλ";
			module.ModuleID							= "ModuleLambdaLambdaScan";
			m_ModuleList.Add(module);
		}
		
		
		/// <summary> Updates the toolbar buttons (checking) after the states changed. </summary>
		protected void UpdateStageModeButtons()
		{
			// Copies the GUI node states onto the buttons by index. The reverse copy, buttons to
			// nodes, is done in UpdateAllModules.
			foreach(ToolBarBtn btn in m_ToolBarStageMode.Buttons) 
			{
				if(btn.Index == 0)
				{
					btn.CheckState = (Boolean) GUISubjectNode.Instance.BioMappingState.Get();
				}
				if(btn.Index == 1)
				{
					btn.CheckState = (Boolean) GUISubjectNode.Instance.MarkAndFindState.Get();
				}
			}
		}


		/// <summary>searches for all controls in the systemgui that are connected to the scanmodes listed. </summary>
		/// <remarks>
		/// the controls are all send to relevant modules in the systemgui.
		/// </remarks>
		protected void UpdateAllModules()
		{
			// Example with m_ScanMode "xzt": "x" adds ModuleXYScan; "z" is skipped because the
			// mode has x but no y; "t" adds ModuleTScan. With "xyz", "y" finds ModuleXYScan
			// already present, and "z" is kept because y is present.
			System.Collections.ArrayList scanModeParameters					= new ArrayList();
			
			foreach(ScanModeModules module in m_ModuleList)
			{
				if(m_ScanMode.IndexOf(module.ScanMode) >= 0)
				{
					// To avoid the case of module lists containing both of modules ModuleXYScan and ModuleZScan
					// when scan mode ZTX is activated. 
					if (module.ScanMode == "z" && m_ScanMode.Contains("x") && !m_ScanMode.Contains("y")) continue;

					// Example "xyΛλ": the single λ and Λ keys both match as substrings but are
					// skipped because the mode contains "Λλ". Only the "Λλ" key is kept, adding
					// ModuleLambdaLambdaScan.
					if (((module.ScanMode.Contains("Λ") && !module.ScanMode.Contains("λ")) ||
					    (module.ScanMode.Contains("λ") && !module.ScanMode.Contains("Λ"))) && m_ScanMode.Contains("Λλ")) continue;

					ScanModeParameter _pm			= new ScanModeParameter();
					_pm.ModuleID					= module.ModuleID;
					_pm.CheckState					= true;
					if (!ContainsVisibleModules(scanModeParameters, _pm.ModuleID)) 
						scanModeParameters.Add(_pm);
				}
			}

			// insert StageModes
			foreach( ToolBarBtn btn in m_ToolBarStageMode.Buttons) 
			{
				if( btn.CheckState )
				{
					ScanModeParameter _pm			= new ScanModeParameter();
					_pm.ModuleID					= (string)btn.Tag;
					_pm.CheckState					= btn.CheckState;
					scanModeParameters.Add( _pm);
				}

				if( btn.Index == 0 )
				{
					GUISubjectNode.Instance.BioMappingState.Set(btn.CheckState);
				}
				if( btn.Index == 1 )
				{
					GUISubjectNode.Instance.MarkAndFindState.Set(btn.CheckState);
				}
			}

			#region Sequential
			// "Sequential" toolbuttons
			EATLUIMode atlMode								= (EATLUIMode)ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Get();
			EATLBlockType blockType							= (EATLBlockType)((ServerStateNode_ATL_BlockInfo)ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock).Type.Get();
			ESystemType systemType							= (ESystemType)(uint)ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentSystemType.Get();
			bool		bCanDoAutoFocus						= (bool)(ServerStateNode_Root.Instance.Acquire.CanDoAutoFocus.Get());

			// ModuleAutoFocus is added only if the best-focus button is checked and the server
			// reports CanDoAutoFocus.
			ToolBarBtn bestFocus							= m_ToolBarBestFocus.Buttons[0];
			if(bestFocus != null)
			{
				if (bestFocus.CheckState)
				{
					if (bCanDoAutoFocus)
					{
						ScanModeParameter _pm		= new ScanModeParameter();
						_pm.ModuleID				= "ModuleAutoFocus";
						_pm.CheckState				= true;
						scanModeParameters.Add(_pm);
					}
				}
			}
			
			// For the two FCS system types, no sequential entry is added and SequentialState is
			// left as it was.
			switch (systemType)
			{
				case ESystemType.stFCS:
				case ESystemType.stLsm710FcsOpt:
					// FCS does not have any sequential scan imaginable
					break;
				default:
					// Sequential ATL mode always publishes ModuleSequentialScan. ATL mode does so
					// only for a StackedTime current block. Every other case sets SequentialState
					// to false.
					if (atlMode == EATLUIMode.eATLUIModeSequential)
					{
						ScanModeParameter _pm	= new ScanModeParameter();
						_pm.ModuleID			= "ModuleSequentialScan";
						_pm.CheckState			= true;
						scanModeParameters.Add(_pm);

						GUISubjectNode.Instance.SequentialState.Set(true);
					}
					else if(	(atlMode == EATLUIMode.eATLUIModeATL) ||
							(atlMode == EATLUIMode.eATLUIModeATL) ||
							(atlMode == EATLUIMode.eATLUIModeATL))
					{
						if (blockType == EATLBlockType.TCSHL_ATL_Block_StackedTime)
						{
							ScanModeParameter _pm	= new ScanModeParameter();
							_pm.ModuleID		= "ModuleSequentialScan";
							_pm.CheckState		= true;
							scanModeParameters.Add(_pm);
						
							GUISubjectNode.Instance.SequentialState.Set(true);
						}
						else
						{
							GUISubjectNode.Instance.SequentialState.Set(false);
						}
					}
					else
					{
						GUISubjectNode.Instance.SequentialState.Set(false);
					}
					break;
			}
			
			// The whole list replaces AquisitionMode in one write, then the observer is updated.
			GUISubjectNode.Instance.AquisitionMode.Set(scanModeParameters);
			m_Observer.Update();
			#endregion
		}
		
		/// <summary> Updates the tool bar after the states changed. </summary>
		protected void UpdateBestFocusControl()
		{
			// The button's enabled and checked states mirror the server autofocus nodes, so a
			// server-side change also unchecks or checks it here.
			ToolBarBtn btn									= m_ToolBarBestFocus.Buttons[0];
			if(btn != null)
			{
				//standard AF
				btn.Enabled									= (Boolean) ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.CanDoSeriesScanAutofocus.Get();
				btn.CheckState								= (Boolean) ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.IsSeriesScanAutofocusActive.Get();
			}
			// Relayout after the best-focus button changes.
			ResizeControls();
		}

		protected void UpdateSequentialControl()
		{
			EATLUIMode atlMode								= (EATLUIMode)ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Get();
			ESystemType systemType							= (ESystemType)(uint)ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentSystemType.Get();

			ToolBarBtn button								= m_ToolBarSequential.Buttons[0];

			if(button != null)
			{
				// Enabled only with ATL mode Off or Sequential and only when CanDoSequential is
				// true. It is checked exactly when the ATL mode is Sequential.
				button.Enabled								=    (atlMode == EATLUIMode.eATLUIModeOff)
																		|| (atlMode == EATLUIMode.eATLUIModeSequential);
				button.Enabled	&= (bool)		ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoSequential.Get();
				button.CheckState							= (atlMode == EATLUIMode.eATLUIModeSequential);
			}
			// ResizeControls also shows or hides the sequential toolbar by the same ATL mode test.
			ResizeControls();
		}

		//returns if  the current scan mode is valid
		protected bool CheckScanMode()
		{
			// Linear search with string.Equals (ordinal, case-sensitive). An empty list gives
			// false, which makes the combo handler revert and SetScanMode do nothing.
			bool isAvailable								= false;
			for( int j = 0; j < m_ScanModeList.Length; j++ )
			{
				string pModeIndex							= (string)m_ScanModeList.GetValue( j );
				if( pModeIndex.Equals( m_ScanMode) )
				{
					isAvailable								= true;
					break;
				}
			}
			return isAvailable;
		}
		
		/// <summary>ckecks if module is already in the visible modulelist</summary>
		/// <remarks> 
		///  called by update all modules
		/// </remarks>
		private bool ContainsVisibleModules(System.Collections.ArrayList VisModules, String sModuleID)
		{
			// Scans every entry without stopping early and compares module IDs by value.
			bool check						= false;

			foreach( ScanModeParameter checkModule in VisModules)
			{
				if(checkModule.ModuleID == sModuleID)
				{
					check					= true;
				}
			}
			return check;
		}

		/// <summary>sets the scanMode in the combo box</summary>
		/// <remarks> 
		/// sets the scanMode in the combo box to the given
		/// item in the ScanModeCollection
		/// </remarks>
		protected void SetScanMode()
		{
			// Only a mode found in m_ScanModeList updates the caption (for example "<caption>:
			// xyz") and selects the matching combo item. Otherwise both stay unchanged.
			if( CheckScanMode())
			{
				this.Text				= ResObj.Instance.GetString("ID_ModuleScanMode_Caption");
				this.Text				= this.Text + ": " + m_ScanMode;

				for( int k = 0; k < m_ComboBoxScanModes.Items.Count; k++ )
				{
					string pIndex		= (string)m_ComboBoxScanModes.Items[k];
					if(pIndex == m_ScanMode)
					{
						m_ComboBoxScanModes.SelectedIndex = k;
					}
				}
			}
		}

		/// <summary>Resizes the controls after a change of the width of the control. </summary>
		/// <remarks>
		/// The position of all controls will be determined concerning with the current
		/// experiment mode.
		/// </remarks>
		private void ResizeControls()
		{
			// Lays the toolbars out left to right at y 25. With the combo at x 20 and 80 wide
			// (Right 100), the sequential toolbar goes at 110 (Right 147), stage mode at 155
			// (Right 230) and best focus at 238.
			EATLUIMode atlMode					= (EATLUIMode)ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Get();
			ESystemType systemType				= (ESystemType)(uint)ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentSystemType.Get();
						
			int sizeOne							= (this.Width - 32) / 3;

			m_ToolBarSequential.Visible			= (atlMode == EATLUIMode.eATLUIModeOff) || (atlMode == EATLUIMode.eATLUIModeSequential);
			if ((atlMode == EATLUIMode.eATLUIModeOff) || (atlMode == EATLUIMode.eATLUIModeSequential))
			{
				m_ToolBarSequential.Location	= new Point(m_ComboBoxScanModes.Right + 10, 25);
				m_ToolBarStageMode.Location		= new Point(m_ToolBarSequential.Right + 8, 25);
				m_ToolBarBestFocus.Location		= new Point(m_ToolBarStageMode.Right + 8, 25);
			}
			else
			{
				m_ToolBarStageMode.Location		= new Point(m_ComboBoxScanModes.Right + 10, 25);
				m_ToolBarBestFocus.Location		= new Point(m_ToolBarStageMode.Right + 8, 25);
			}
		}

		/// <summary>update the TileScanMode.</summary>
		private void UpdateTileScanMode()
		{
			// Reads the active mode from the node rather than m_ScanMode. The stage toolbar is
			// offered only if tile scan or mark-and-find is possible and no well plate screening
			// is active.
			Boolean CanDoTileScan						= (Boolean) ServerStateNode_Root.Instance.Stage.CanDoTileScan.Get();
			Boolean CanDoMarkAndFind					= (Boolean) ServerStateNode_Root.Instance.Stage.CanDoMarkAndFind.Get();
			Boolean CanDoPlate							= (Boolean) ServerStateNode_Root.Instance.Acquire.WellPlateScreening.IsWellPlateScreeningActive.Get();

			// Stage modes are offered only when tile scan or mark-and-find is available and
			// no well plate screening is active. In all other cases the toolbar is hidden.
			if( (CanDoTileScan || CanDoMarkAndFind) && !CanDoPlate ) 
			{
				// Test the xy modes in the current scanmode
				string scanMode							= (string)ServerStateNode_Root.Instance.Acquire.ActiveScanMode.Get();
				int length								= scanMode.Length;
				// For modes shorter than two characters the whole string is used, so Substring
				// cannot throw.
				string xyScanMode						= length >= 2 ? scanMode.Substring(0, 2) : scanMode;

				// Hides stage modes for modes starting with "xz", modes containing "xt", and the
				// mode "t" alone. Example: "xzt" hides it, "xyz" shows it. Hiding clears
				// BioMappingState only; MarkAndFindState is not changed here.
				if((String.Compare(xyScanMode, "xz") == 0) || (scanMode.IndexOf("xt", 0, length) >= 0)
					|| ((scanMode.IndexOf("t", 0, length) >= 0) && (scanMode.Length == 1)))
				{
					GUISubjectNode.Instance.BioMappingState.Set(false);
					UpdateStageModeButtons();

					m_ToolBarStageMode.Hide();
					m_ToolBarStageMode.Enabled			= false;
					m_ToolBarStageMode.Visible			= false;
				}
				else
				{
					m_ToolBarStageMode.Show();
					m_ToolBarStageMode.Enabled			= CanDoTileScan || CanDoMarkAndFind;
					m_ToolBarStageMode.Visible			= CanDoTileScan || CanDoMarkAndFind;
				}
			}
			else
			{
				m_ToolBarStageMode.Visible				= false;
			}
		}

		/// <summary>save "sequential" configuration.</summary>
		private void SaveSequentialSetting()
		{
			// Issues the save command for the current sequential setting; called only from the
			// sequential click handler when the user answers Yes.
			Command_CommandsSequentialScan_Save cmdSaveScan= new Command_CommandsSequentialScan_Save();
			cmdSaveScan.Do();
		}
		#endregion

		private void ModuleScanMode_HelpClicked(Object sender, System.EventArgs e)
		{
			// Publishes this panel's Name ("ModuleScanMode") as the help ID for whoever observes
			// HelpID.
			GUISubjectNode.Instance.HelpID.Set(this.Name);
			m_Observer.Update();
		}
	}
}
