/*
 * A Windows Forms control panel that lets the user pick an acquisition mode from three toolbars:
 * scan dimension buttons (x, y, z, t), two stage buttons (tile scan and mark-and-find) and a
 * single autofocus button. It registers an observer on server and GUI state entries, and
 * OnUpdateObserver re-enables, re-checks and repositions the toolbars when those entries change.
 * Button clicks and state refreshes each rebuild a list of ScanModeParameter entries (a button's
 * Tag as module ID plus its check state) and publish it to
 * GUISubjectNode.Instance.AquisitionModeWF, followed by m_Observer.Update(). A scan mode string is
 * built from the checked buttons' DataString letters and is sent to the server only when it
 * exactly matches an entry of the server's ScanModeList. CreateScanModeList must load
 * m_ScanModeList before CheckScanMode or GetScanModeKeyCounts run.
 */
using System;
using System.IO;
using System.Drawing;
using System.Collections;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using HWServerConnection;
using SoftwarePatterns;
using VelmeTro.GUI;
using VelmeTro.General;
using VelmeTro.SubControls;
using GUISubject;
using BRABETIX;
using CommonDataStructures.License;

namespace LASLife.Modules
{
	/// <summary>
	/// Acquisition mode panel; the published module list is always ordered as scan-dimension
	/// modules, then stage modules, then the focus module.
	/// </summary>
	public class ModuleAcquisitionModeWF : LMSControlPanel
	{
		/// <summary>
		/// Observer through which this panel both receives change notifications and, via Update(),
		/// follows up its own writes to GUI and server state.
		/// </summary>
		private IObserver m_Observer;
		/// <summary>
		/// Current scan mode string, either read from ActiveScanMode in UpdateScanModeButtons or
		/// built in the scan-mode click handler as "xy" plus the letters of enabled, checked
		/// buttons.
		/// </summary>
		private string m_ScanMode;
		/// <summary>
		/// Server's supported scan mode strings, reloaded by CreateScanModeList; every lookup in
		/// CheckScanMode and GetScanModeKeyCounts reads this array.
		/// </summary>
		private Array m_ScanModeList;
		private LMSToolBar m_ToolBarScanModes;
		private LMSToolBar m_ToolBarStageMode;
		private LMSToolBar m_ToolBarFocus;
		/// <summary>
		/// Kept as a field because ValidateAutoFocusButtons changes the tooltip text when it swaps
		/// the focus button between its two forms.
		/// </summary>
		private ToolTip m_tooltipAFToolbar;

		/// <summary>
		/// Loaded in InitControl from the resource library.
		/// </summary>
		protected Bitmap m_Bitmap_Chain;

		/// <summary>
		/// ScanDependentEnabler instances created for the focus and scan-mode toolbars; the fields
		/// keep them referenced for the panel's lifetime.
		/// </summary>
		private ScanDependentEnabler enablerToolbarFocus;
		private ScanDependentEnabler enablerToolbarScanModes;
		
		/// <summary>
		/// Construction order matters: the focus and stage toolbars must exist before
		/// CreateScanModeList, because it ends in UpdateScanModeButtons, which reads
		/// m_ToolBarFocus.Buttons[0] through CheckAutoFocus and iterates the stage buttons.
		/// </summary>
		public ModuleAcquisitionModeWF() 
		{
			LinkHelp("DLG_acquire_acquisition_mode.html");
			
			// Every entry registered here can then be tested with HasEntryChanged inside
			// OnUpdateObserver.
			m_Observer = SubjectManager.CreateObserver("ModuleAcquisitionModeWF");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ActiveScanMode);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ScanModeList);
			m_Observer.Register(ServerStateNode_Root.Instance.Stage.CanDoStage);
			m_Observer.Register(ServerStateNode_Root.Instance.Stage.CanDoMarkAndFind);
  			m_Observer.Register(ServerStateNode_Root.Instance.Stage.CanDoTileScan);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.Calibration.CalibrationFactor);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.CameraName);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.IsSeriesScanAutofocusActive);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.CanDoSeriesScanAutofocus);
			m_Observer.Register(ServerStateNode_Root.Instance.Microscope.CanDoBestFocus);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.CanDoAutoFocusHS);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.IsAutoFocusHSActive);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.HighSpeedModeActive);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ScanState);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ATL.ATLMode);
			m_Observer.Register(GUISubjectNode.Instance.MarkAndFindState);
			m_Observer.Register(GUISubjectNode.Instance.BioMappingState);
            m_Observer.Register(GUISubjectNode.Instance.IsProductCodeELF);
            m_Observer.Register(GUISubjectNode.Instance.IsAF6000EWithoutLicense);

			// Sets the caption and loads the bitmap before any toolbar is built.
			InitControl();

			CreateToolBarAutoFocus();
			CreateToolBarScanModes();
			CreateToolBarStageMode();
			CreateScanModeList();

			// Publishes the first module list; PositionControls then lays out the toolbars from
			// the current stage and focus capabilities.
			UpdateAutoFocusButton();
			PositionControls();

			// Hooked last, after the scan mode list has been built once during construction.
			this.m_ToolBarScanModes.EnabledChanged += new EventHandler(m_ToolBarScanModes_EnabledChanged);
		}


		/// <summary>
		/// Releases the observer created in the constructor, then lets the base control dispose its
		/// child toolbars.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(m_Observer != null)
				m_Observer.Dispose();

			base.Dispose(disposing);
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
		}

		/// <summary>
		/// Each block tests its own entries with HasEntryChanged and refreshes only the affected
		/// toolbar, so several blocks can run in one notification. They run in the written order:
		/// scan mode list before active mode, and stage availability before tile scan and
		/// mark-and-find.
		/// </summary>
		private void OnUpdateObserver(object sender, EventArgs e)
		{
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.IsSeriesScanAutofocusActive))
			{
				UpdateAutoFocusButton();
			}

			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.CanDoSeriesScanAutofocus))
			{
				UpdateAutoFocusButton();
				// A change in series-scan autofocus capability can show or hide the focus toolbar,
				// so its position is recomputed too.
				PositionControls();
			}

			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Microscope.CanDoBestFocus))
			{
				UpdateAutoFocusButton();
				PositionControls();
			}

			// A change in scan state also rebuilds the list, which re-derives every scan button's
			// enabled state and then re-checks the buttons from the active mode.
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ScanModeList) ||
    			m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ScanState))
			{
				CreateScanModeList();
			}
			
			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ActiveScanMode))
			{
				UpdateScanModeButtons(true);
			}

			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Stage.CanDoStage) ||
                m_Observer.HasEntryChanged(GUISubjectNode.Instance.IsProductCodeELF) ||
                m_Observer.HasEntryChanged(GUISubjectNode.Instance.IsAF6000EWithoutLicense))
			{
				// Worked case: CanDoStage true, IsProductCodeELF false and IsAF6000EWithoutLicense
				// true gives bIsProductCodeELF true, so bCanDoStage becomes false and the stage
				// toolbar is disabled and hidden.
				bool bCanDoStage = (bool)ServerStateNode_Root.Instance.Stage.CanDoStage.Get();
                bool bIsProductCodeELF = (bool)GUISubjectNode.Instance.IsProductCodeELF.Get() ||
                                         (bool)GUISubjectNode.Instance.IsAF6000EWithoutLicense.Get();
                bCanDoStage = bCanDoStage && bIsProductCodeELF == false;
				m_ToolBarStageMode.Enabled = bCanDoStage;
				m_ToolBarStageMode.Visible = bCanDoStage;
				
				// A hidden stage toolbar keeps no selection: any checked stage button is unchecked
				// when stage use is not possible.
				foreach(ToolBarBtn btnStage in m_ToolBarStageMode.Buttons)
				{
					if(btnStage.CheckState == true && bCanDoStage == false)
                        btnStage.CheckState = false;
				}
				
				// The GUI states are cleared as well, so other observers of BioMappingState and
				// MarkAndFindState see both stage modes off.
				if(bCanDoStage == false)
				{
					GUISubjectNode.Instance.BioMappingState.Set(false);
					GUISubjectNode.Instance.MarkAndFindState.Set(false);
					m_Observer.Update();
				}

				// Repositioning closes the gap left by a hidden stage toolbar; the module list is
				// then republished without stage modules.
				PositionControls();
                UpdateScanModeButtons(true);
			}
			
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ATL.ATLMode))
			{
				PositionControls();
			}

			// Here the stage toolbar additionally needs tile scan or mark-and-find: CanDoStage
			// true with both capabilities false hides it, unlike the block above, which looks only
			// at CanDoStage and the two product flags.
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Stage.CanDoTileScan) ||
				m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Stage.CanDoMarkAndFind))
			{
				bool bCanDoTileScan = (bool)ServerStateNode_Root.Instance.Stage.CanDoTileScan.Get();
				bool bCanDoMarkAndFind = (bool)ServerStateNode_Root.Instance.Stage.CanDoMarkAndFind.Get();
                bool bIsProductCodeELF = (bool)GUISubjectNode.Instance.IsProductCodeELF.Get() ||
                                         (bool)GUISubjectNode.Instance.IsAF6000EWithoutLicense.Get();
                bool bCanDoStage = (bool)ServerStateNode_Root.Instance.Stage.CanDoStage.Get();
                bCanDoStage = bCanDoStage && bIsProductCodeELF == false;
				m_ToolBarStageMode.Enabled = (bCanDoStage && (bCanDoTileScan || bCanDoMarkAndFind));
				m_ToolBarStageMode.Visible = (bCanDoStage && (bCanDoTileScan || bCanDoMarkAndFind));
				
				// Index 0 is the tile scan button and index 1 the mark-and-find button, as set in
				// CreateToolBarStageMode. Each is unchecked if its capability is gone, enabled to
				// match the capability, and its check state is written to the matching GUI state.
				foreach(ToolBarBtn btnStage in m_ToolBarStageMode.Buttons)
				{
					if(btnStage.Index == 0)
					{
						if(bCanDoTileScan == false)
							btnStage.CheckState = false;
						btnStage.Enabled = bCanDoTileScan;
						GUISubjectNode.Instance.BioMappingState.Set(btnStage.CheckState);
						m_Observer.Update();
					}
					
					if(btnStage.Index == 1)
					{
						if(bCanDoMarkAndFind == false)
							btnStage.CheckState = false;
						btnStage.Enabled = bCanDoMarkAndFind;
						GUISubjectNode.Instance.MarkAndFindState.Set(btnStage.CheckState);
						m_Observer.Update();
					}
				}
				
				UpdateScanModeButtons(true);
			}
			
			{
				// The GUI stage states can be written by this panel or elsewhere; the buttons are
				// re-synced to whatever they now hold.
				if(m_Observer.HasEntryChanged(GUISubjectNode.Instance.BioMappingState) ||
					m_Observer.HasEntryChanged(GUISubjectNode.Instance.MarkAndFindState))
				{
					UpdateStageModeButtons();
				}
			}

			// A change in high-speed autofocus capability can switch the focus button between its
			// high-speed and best-focus forms.
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.CanDoAutoFocusHS))
			{
				ValidateAutoFocusButtons();
			}

			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.IsAutoFocusHSActive))
			{
				UpdateAutoFocusButton();
			}
		}

		/// <summary>
		/// When the whole toolbar is re-enabled, the per-button enabled states are derived again
		/// from the server list and licenses.
		/// </summary>
		private void m_ToolBarScanModes_EnabledChanged(object sender, EventArgs e)
		{
			CreateScanModeList();
		}

		/// <summary>
		/// Builds the scan mode string from "xy" plus the DataString of every enabled, checked
		/// button. With x and y disabled and z and t enabled and checked, the result is "xyzt"; an
		/// enabled, checked x would add a second "x".
		/// </summary>
		private void m_ToolBarScanModes_ButtonClick(object sender, EventArgs e)
		{
			LMSToolBar.ToolBarBtnClickEventArgs ev_e = (LMSToolBar.ToolBarBtnClickEventArgs)e;
			
			ArrayList listOfModules = new ArrayList();

			m_ScanMode = "xy";			
			foreach(ToolBarBtn btnTmp in m_ToolBarScanModes.Buttons)
			{
				if(btnTmp.Enabled && btnTmp.CheckState)
					m_ScanMode += btnTmp.DataString;

				// Index 1 is the y button, which has no Tag and is left out of the module list;
				// index 4 matches none of the four buttons created in CreateToolBarScanModes.
				if(btnTmp.CheckState && btnTmp.Index != 1 && btnTmp.Index != 4)
				{
					ScanModeParameter modeParam = new ScanModeParameter();

					// Tags are "ModuleImageWF" for x, "ModuleZScan" for z and "ModuleTScan" for t.
					modeParam.ModuleID = (string)btnTmp.Tag;
					modeParam.CheckState = btnTmp.CheckState;
					listOfModules.Add(modeParam);
				}
			}

			foreach(ToolBarBtn btnTmp in m_ToolBarStageMode.Buttons)
			{
				if(btnTmp.CheckState)
				{
					ScanModeParameter modeParam = new ScanModeParameter();

					modeParam.ModuleID = (string)btnTmp.Tag;
					modeParam.CheckState = btnTmp.CheckState;
					listOfModules.Add(modeParam);
				}
			}

			// CheckAutoFocus refreshes the focus button's enabled, checked and visible states
			// before its check state is read here.
			if (CheckAutoFocus())
			{
				ToolBarBtn btnFocus = m_ToolBarFocus.Buttons[0];

				if(btnFocus.CheckState)
				{
					ScanModeParameter modeParam = new ScanModeParameter();

					modeParam.ModuleID = (string)btnFocus.Tag;
					modeParam.CheckState = btnFocus.CheckState;
					listOfModules.Add(modeParam);
				}
			}
			
            // The command goes to the server only when the built string exactly matches a
            // supported mode; otherwise nothing is sent, but the module list below is still
            // published.
            if(CheckScanMode())
            	(new HWServerConnection.CommandScanner_ScanMode() { ScanMode = m_ScanMode }).Do();
			
			GUISubjectNode.Instance.AquisitionModeWF.Set(listOfModules);
            
            m_Observer.Update();
            // Updates the caption only when m_ScanMode is a supported mode.
            SetScanMode();
		}

		/// <summary>
		/// Stage buttons act like a radio group that can also be empty: checking one unchecks the
		/// other, and unchecking the checked one leaves none selected.
		/// </summary>
		private void m_ToolBarStageMode_ButtonClick(object sender, EventArgs e)
		{
			LMSToolBar.ToolBarBtnClickEventArgs ev_e = (LMSToolBar.ToolBarBtnClickEventArgs)e;
			ToolBarBtn btnStage = ev_e.Button;

			foreach(ToolBarBtn btnTmp in m_ToolBarStageMode.Buttons)
			{
				// Uses the clicked button's current check state, so only a click that leaves it
				// checked clears the others.
				if(btnStage.CheckState && btnStage != btnTmp)
					btnTmp.CheckState = false;
			}
			{
                ArrayList listOfModules = new ArrayList();
				
				// get scan modes, if not done yet
				foreach(ToolBarBtn btnTmp in m_ToolBarScanModes.Buttons)
				{
					if(btnTmp.CheckState && btnTmp.Index != 1 && btnTmp.Index != 4)
					{
						ScanModeParameter modeParam = new ScanModeParameter();

						modeParam.ModuleID = (string)btnTmp.Tag;
						modeParam.CheckState = btnTmp.CheckState;
						listOfModules.Add(modeParam);
					}
				}

                foreach (ToolBarBtn btnTmp in m_ToolBarStageMode.Buttons)
                {
                    if (btnTmp.CheckState)
                    {
                        // Tile scan needs a usable camera calibration; if the check fails (it may
                        // show a message first), the button is unchecked, and its entry is still
                        // added with CheckState false.
                        if((btnTmp.Index == 0) && !IsCalibrationQualityGood())
                        {
                            btnTmp.CheckState = false;							
                        }

                        ScanModeParameter modeParam = new ScanModeParameter();

                        modeParam.ModuleID = (string)btnTmp.Tag;
                        modeParam.CheckState = btnTmp.CheckState;
                        listOfModules.Add(modeParam);
                    }

                    // Both GUI states are written for every stage button, checked or not, so other
                    // observers always see the toolbar's current selection.
                    if(btnTmp.Index == 0)
                         GUISubjectNode.Instance.BioMappingState.Set(btnTmp.CheckState);
                    if (btnTmp.Index == 1)
                        GUISubjectNode.Instance.MarkAndFindState.Set(btnTmp.CheckState);
                }

                GUISubjectNode.Instance.AquisitionModeWF.Set(listOfModules);
                m_Observer.Update();
                // Re-reads the active scan mode and publishes a new list only if the set of module
                // IDs differs from the one just published.
                UpdateScanModeButtons(true);

            }
		}

		/// <summary>
		/// The button's Tag decides which server entry receives the new check state: the high-speed
		/// autofocus flag or the series-scan autofocus flag.
		/// </summary>
		private void m_ToolBarFocus_ButtonClick(object sender, EventArgs e)
		{
			ToolBarBtn btnFocus = m_ToolBarFocus.Buttons[0];

			if(btnFocus == null)
				return;
			bool bHasHS = (bool)ServerStateNode_Root.Instance.Camera.CanDoAutoFocusHS.Get();

			if ("ModuleAutoFocusHS" == (string)btnFocus.Tag)
			{
				ServerStateNode_Root.Instance.Camera.IsAutoFocusHSActive.Set(btnFocus.CheckState);
			}
			else
			{
				ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.IsSeriesScanAutofocusActive.Set(btnFocus.CheckState);
			}

			// The observer update runs before UpdateAutoFocusButton, which rebuilds and
			// republishes the module list with the new focus state.
			m_Observer.Update();
			UpdateAutoFocusButton();
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			PositionControls();
		}

		/// <summary>
		/// Lays the toolbars out left to right at y 25. With the scan toolbar at x 8 and width 180
		/// (Right 188), the stage toolbar goes to 193 and, being 75 wide, ends at 268, so the focus
		/// toolbar goes to 273; without the stage toolbar it goes to 193.
		/// </summary>
		private void PositionControls()
		{
			bool bHasStage		= (bool)ServerStateNode_Root.Instance.Stage.CanDoStage.Get();
			bool bHasTileScan	= (bool)ServerStateNode_Root.Instance.Stage.CanDoTileScan.Get();
			bool bHasMarkAndFind= (bool)ServerStateNode_Root.Instance.Stage.CanDoMarkAndFind.Get();
            bool bIsProductCodeELF = (bool)GUISubjectNode.Instance.IsProductCodeELF.Get() ||
                                     (bool)GUISubjectNode.Instance.IsAF6000EWithoutLicense.Get();
           bool bHasAF	        = (bool)ServerStateNode_Root.Instance.Microscope.CanDoBestFocus.Get();

			// The stage toolbar counts as present only when stage use, at least one of tile scan
			// or mark-and-find, and neither product flag all hold, the same condition used for its
			// visibility.
			bHasStage &= (bHasTileScan || bHasMarkAndFind) && bIsProductCodeELF == false;
			if (bHasStage == true)
			{
                m_ToolBarStageMode.Location = new Point(m_ToolBarScanModes.Right + 5, 25);
			}

            m_ToolBarFocus.Location = new Point(
                bHasStage ? m_ToolBarStageMode.Right + 5 : m_ToolBarScanModes.Right + 5, 25);
		}

		protected void InitControl()
		{
			// The caption set here is the plain resource text; SetScanMode later appends the
			// active mode.
			this.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleScanMode_Caption");
			Name = "ModuleAcquisitionModeWF";
			m_Bitmap_Chain = ResLibrary.ResObj.Instance.GetBitmap("ID_Bitmap_Chain");
		}
		
		/// <summary>
		/// Builds one check button in one of two forms. If both IsAutoFocusHSSupported and
		/// CanDoAutoFocusHS are true it becomes the high-speed form tagged "ModuleAutoFocusHS";
		/// otherwise it is the best-focus form tagged "ModuleAutoFocus", enabled from
		/// CanDoAutoFocus. Both forms also require the acquisition license.
		/// </summary>
		protected void CreateToolBarAutoFocus()
		{
			m_tooltipAFToolbar = new ToolTip();
			
			ToolBarBtn btnAutofocus = new ToolBarBtn();

			// Despite its name, bHasStage here holds whether high-speed autofocus is supported,
			// not a stage capability.
			bool bHasStage = (bool)ServerStateNode_Root.Instance.Camera.IsAutoFocusHSSupported.Get();
			bool bHasHS = (bool)ServerStateNode_Root.Instance.Camera.CanDoAutoFocusHS.Get();

			btnAutofocus.Font     = FontHelper.GetUnivers57Font(8, System.Drawing.FontStyle.Regular);

			btnAutofocus.Style    = VelmeTro.SubControls.ToolBarBtnStyle.Check;
			btnAutofocus.Text     = "";
			// The button's Index is 1, but every other method reaches it as Buttons[0], the only
			// entry in this toolbar.
			btnAutofocus.Index    = 1;

			if (bHasHS && bHasStage != false)
			{
				btnAutofocus.Image = (Image)ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_AUTOFOCUSHS");
				btnAutofocus.DisabledImage = (Image)ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_AUTOFOCUSHS_DISABLED");
				btnAutofocus.Tag      = "ModuleAutoFocusHS";
				btnAutofocus.Enabled  = (bHasHS && bHasStage != false) && BaseLicenseHelper.HasAcquisition(); 
				btnAutofocus.CheckState = false;
				m_tooltipAFToolbar.SetToolTip(btnAutofocus, "Show Highspeed Autofocus Panel");
			}
			else
			{
				btnAutofocus.Image    = (Image)ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_BESTFOCUS_24x24");
				btnAutofocus.DisabledImage    = (Image)ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_BESTFOCUS_24x24_DISABLED");
				btnAutofocus.Tag      = "ModuleAutoFocus";
				btnAutofocus.Enabled = (bool)ServerStateNode_Root.Instance.Acquire.CanDoAutoFocus.Get() && BaseLicenseHelper.HasAcquisition();
				btnAutofocus.CheckState = false;
					m_tooltipAFToolbar.SetToolTip(btnAutofocus, ResLibrary.ResObj.Instance.GetString("ID_ToolTip_BestFocus"));
			}
			m_tooltipAFToolbar.Active = true;

			// The button goes into the toolbar's Buttons collection, which the handlers iterate,
			// and into its Controls collection, which makes it a child control; the other toolbars
			// follow the same pattern.
			m_ToolBarFocus               = new LMSToolBar();
			m_ToolBarFocus.DarkShadow    = true;
			m_ToolBarFocus.Name          = "m_ToolBarFocus";
			m_ToolBarFocus.Buttons.AddRange(new VelmeTro.SubControls.ToolBarBtn[] {btnAutofocus});
			m_ToolBarFocus.Controls.AddRange(new VelmeTro.SubControls.ToolBarBtn[] {btnAutofocus});
			m_ToolBarFocus.Font          = FontHelper.GetUnivers57Font(8, System.Drawing.FontStyle.Bold);
			m_ToolBarFocus.Size          = new System.Drawing.Size(37, 37);
			m_ToolBarFocus.Columns       = 1;
			m_ToolBarFocus.Rows          = 1;
			m_ToolBarFocus.ButtonClick += new System.EventHandler(m_ToolBarFocus_ButtonClick);

			enablerToolbarFocus = new ScanDependentEnabler(m_ToolBarFocus);

			Controls.Add(m_ToolBarFocus);
		}

		/// <summary>
		/// Builds four check buttons with indices 0 to 3 and DataString letters x, y, z and t. x
		/// and y start checked and disabled, z starts unchecked and disabled, and t is left
		/// unchecked; CreateScanModeList later derives their enabled states from the server list.
		/// </summary>
		protected void CreateToolBarScanModes()
		{
			ToolBarBtn btnX = new ToolBarBtn();
			ToolBarBtn btnY = new ToolBarBtn();
			ToolBarBtn btnZ = new ToolBarBtn();
			ToolBarBtn btnT = new ToolBarBtn();

			m_ToolBarScanModes               = new LMSToolBar();
			m_ToolBarScanModes.DarkShadow    = true;
			m_ToolBarScanModes.Name          = "m_ToolBarScanModes";
			m_ToolBarScanModes.Buttons.AddRange(new VelmeTro.SubControls.ToolBarBtn[] { btnX, btnY, btnZ, btnT });
			m_ToolBarScanModes.Controls.AddRange(new VelmeTro.SubControls.ToolBarBtn[] { btnX, btnY, btnZ, btnT });
			m_ToolBarScanModes.Font          = FontHelper.GetUnivers57Font(8, System.Drawing.FontStyle.Bold);
			m_ToolBarScanModes.Location      = new System.Drawing.Point(8, 25);
			m_ToolBarScanModes.Size          = new System.Drawing.Size(180, 37);
			m_ToolBarScanModes.Columns       = 5;
			m_ToolBarScanModes.Rows          = 1;

			enablerToolbarScanModes = new ScanDependentEnabler(m_ToolBarScanModes);

			m_ToolBarScanModes.ButtonClick += new System.EventHandler (m_ToolBarScanModes_ButtonClick);

			// DataString is the letter appended to the scan mode string and searched for inside
			// the server's mode strings.
			btnX.Style       = VelmeTro.SubControls.ToolBarBtnStyle.Check;
			btnX.Text        = "";
			btnX.DataString  = "x";
			btnX.Index       = 0;
			btnX.Image       = (Image)ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_X_24x24");
			btnX.DisabledImage = (Image)ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_X_24x24_DISABLED");
			btnX.CheckState  = true;
			btnX.Enabled     = false;
			btnX.Tag         = "ModuleImageWF";

			// y gets no Tag; every method that builds a module list skips index 1, so y never
			// contributes a module entry.
			btnY.Style       = VelmeTro.SubControls.ToolBarBtnStyle.Check;
			btnY.Text        = "";
			btnY.DataString  = "y";
			btnY.Index       = 1;
			btnY.Image       = (Image)ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_Y_24x24");
			btnY.DisabledImage = (Image)ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_Y_24x24_DISABLED");
			btnY.CheckState  = true;
			btnY.Enabled     = false;

			btnZ.Style       = VelmeTro.SubControls.ToolBarBtnStyle.Check;
			btnZ.Text        = "";
			btnZ.DataString  = "z";
			btnZ.Index       = 2;
			btnZ.Image       = (Image)ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_Z_24x24");
			btnZ.DisabledImage = (Image)ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_Z_24x24_DISABLED");
			btnZ.Tag         = "ModuleZScan";
			btnZ.Enabled     = false;

			btnT.Style       = VelmeTro.SubControls.ToolBarBtnStyle.Check;
			btnT.Text        = "";
			btnT.DataString  = "t";
			btnT.Index       = 3;
			btnT.Image       = (Image)ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_T_24x24");
			btnT.DisabledImage = (Image)ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_T_24x24_DISABLED");
			btnT.Tag         = "ModuleTScan";

			Controls.Add(m_ToolBarScanModes);
		}

		/// <summary>
		/// Builds the tile scan (index 0) and mark-and-find (index 1) buttons, each enabled only
		/// when the server reports the matching capability; both start unchecked.
		/// </summary>
		protected void CreateToolBarStageMode()
		{
			System.Windows.Forms.ToolTip tooltip = new System.Windows.Forms.ToolTip();

			ToolBarBtn btnTileScan = new ToolBarBtn();
			ToolBarBtn btnMarkAndFind = new ToolBarBtn();

			m_ToolBarStageMode               = new LMSToolBar();
			m_ToolBarStageMode.DarkShadow    = true;
			m_ToolBarStageMode.Name          = "m_ToolBarStageMode";
			m_ToolBarStageMode.Buttons.AddRange(new VelmeTro.SubControls.ToolBarBtn[] { btnTileScan, btnMarkAndFind });
			m_ToolBarStageMode.Controls.AddRange(new VelmeTro.SubControls.ToolBarBtn[] { btnTileScan, btnMarkAndFind });
			m_ToolBarStageMode.Font          = FontHelper.GetUnivers57Font(8, System.Drawing.FontStyle.Bold);
			m_ToolBarStageMode.Size          = new System.Drawing.Size(75, 37);
			// This first position uses an 8-pixel gap; PositionControls later moves the toolbar to
			// a 5-pixel gap.
			m_ToolBarStageMode.Location      = new System.Drawing.Point(m_ToolBarScanModes.Right + 8, 25);
			m_ToolBarStageMode.Columns       = 2;
			m_ToolBarStageMode.Rows          = 1;

			m_ToolBarStageMode.ButtonClick += new System.EventHandler (m_ToolBarStageMode_ButtonClick);

			bool bHasTileScan = (bool)ServerStateNode_Root.Instance.Stage.CanDoTileScan.Get();
			bool bHasMarkAndFind = (bool)ServerStateNode_Root.Instance.Stage.CanDoMarkAndFind.Get();

			btnTileScan.Style       = VelmeTro.SubControls.ToolBarBtnStyle.Check;
			btnTileScan.Text        = "";
			btnTileScan.Index       = 0;
			btnTileScan.Image       = (Image)ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_STAGE_TILE_SCAN_24x24");
			btnTileScan.CheckState  = false;
			btnTileScan.Enabled     = bHasTileScan;
			btnTileScan.Tag         = "ModuleStageTileScan";
			tooltip.SetToolTip(btnTileScan, ResLibrary.ResObj.Instance.GetString("ID_ToolTip_StartBiomapping"));
			tooltip.Active		= true;

			btnMarkAndFind.Style       = VelmeTro.SubControls.ToolBarBtnStyle.Check;
			btnMarkAndFind.Text        = "";
			btnMarkAndFind.Index       = 1;
			btnMarkAndFind.Image       = (Image)ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_STAGE_MARK_FIND_24x24");
			btnMarkAndFind.CheckState  = false;
			btnMarkAndFind.Enabled     = bHasMarkAndFind;
			btnMarkAndFind.Tag         = "ModuleStageMarkandFind";
			tooltip.SetToolTip(btnMarkAndFind, ResLibrary.ResObj.Instance.GetString("ID_ToolTip_StartMarkAndFind"));
			tooltip.Active		= true;

			// Add toolbar to controlpanel
			Controls.Add(m_ToolBarStageMode);

            // Either product flag being set hides the stage toolbar, regardless of stage
            // capability.
            bool bIsProductCodeELF = (bool)GUISubjectNode.Instance.IsProductCodeELF.Get() ||
                                     (bool)GUISubjectNode.Instance.IsAF6000EWithoutLicense.Get();
			// Set right enable/disable state after initialization
			m_ToolBarStageMode.Enabled = (bool)ServerStateNode_Root.Instance.Stage.CanDoStage.Get() && (bHasTileScan || bHasMarkAndFind) && bIsProductCodeELF == false;
			m_ToolBarStageMode.Visible = (bool)ServerStateNode_Root.Instance.Stage.CanDoStage.Get() && (bHasTileScan || bHasMarkAndFind) && bIsProductCodeELF == false;
		}
		
		// Create scan modes prepared from server supported mode
		protected void CreateScanModeList()
		{
			// Reloaded on every call so later lookups in CheckScanMode and GetScanModeKeyCounts
			// see the server's current list.
			m_ScanModeList = (Array)ServerStateNode_Root.Instance.Acquire.ScanModeList.Get();
            LicenseHelper license = new LicenseHelper();
			bool bHaveZLicense = false;

			// The Z license counts as present when the z-control license exists or the free
			// version is running.
			if(!BaseLicenseHelper.HasZControllLicense() && !LicenseHelper.IsFreeVersion)
				bHaveZLicense = false;
			else
				bHaveZLicense = true;

			//Time Lapse License is needed to show the T-Button
			bool bHaveTLicense = BaseLicenseHelper.HasTimeLapseLicense();

			bool bHaveZScanMode	= false;
			bool bHaveTScanMode	= false;

			int nScanModes = m_ScanModeList.Length;
			string strScanMode;
			// Looks for any supported mode containing "z" or "t"; a license alone does not enable
			// the z or t button unless the server offers such a mode.
			for(int i = 0; i < nScanModes; i++)
			{
				strScanMode = (string)m_ScanModeList.GetValue(i);
                if(strScanMode.Contains("z"))
					bHaveZScanMode = true;
                if (strScanMode.Contains("t"))
					bHaveTScanMode = true;
			}
			bHaveZLicense   &= bHaveZScanMode;
			bHaveTLicense   &= bHaveTScanMode;

			// A letter found in every supported mode is disabled, as it cannot be switched off;
			// one found in only some is enabled; one found in none keeps its current state. With
			// {"xy","xyz","xyt","xyzt"}, x and y count 4 and are disabled, z and t count 2 and are
			// enabled.
			foreach(ToolBarBtn btnTmp in m_ToolBarScanModes.Buttons)
			{
				int keyCounts = GetScanModeKeyCounts(btnTmp.DataString);
                			
				if(keyCounts == m_ScanModeList.Length)
				{
					btnTmp.Enabled = false;
				}
				else if(keyCounts > 0)
				{
					btnTmp.Enabled = true;
				}

				// z and t are further gated by their licenses, after the count rule above.
				if(btnTmp.DataString.CompareTo("z") == 0)
				{
					btnTmp.Enabled &= bHaveZLicense;
				}

				if(btnTmp.DataString.CompareTo("t") == 0)
				{
					btnTmp.Enabled &= bHaveTLicense;
				}					
			}
			// Re-checks the buttons from the active mode now that their enabled states are set.
			UpdateScanModeButtons(true);
		}
		
		/// <summary>
		/// Counts how many supported mode strings contain the given text as a substring; for "z"
		/// and {"xy","xyz","xyt","xyzt"} the result is 2, and an empty list gives 0.
		/// </summary>
		private int GetScanModeKeyCounts(string strParameter)
		{
			int Count=0;
			for(int i = 0; i < m_ScanModeList.Length; i++)
			{
				string strScanMode = (string)m_ScanModeList.GetValue(i);
				if(strScanMode.Contains(strParameter))
				{
					Count = Count + 1;
				}
			}
			return Count;
		}

		// Check toolbar buttons regarding the current scan mode
		protected void UpdateScanModeButtons(bool bWithCheck)
		{
			// Reads the active mode from the server, replacing any string the click handler built.
			m_ScanMode = (string)ServerStateNode_Root.Instance.Acquire.ActiveScanMode.Get();

			ArrayList listOfModules = new ArrayList();
			
			foreach(ToolBarBtn btnTmp in m_ToolBarScanModes.Buttons)
			{
				string tmp = btnTmp.DataString;
				// A button is checked when its letter occurs in the active mode. The y button
				// (index 1) is never changed here and keeps its check state. For active mode
				// "xyz", x and z are checked, t is unchecked, and the list gets "ModuleImageWF"
				// and "ModuleZScan".
				if(m_ScanMode.IndexOf(tmp) != -1 && btnTmp.Index != 1)
				{
					btnTmp.CheckState = true;
					ScanModeParameter modeParam = new ScanModeParameter();

					modeParam.ModuleID = (string)btnTmp.Tag;
					modeParam.CheckState = btnTmp.CheckState;
					listOfModules.Add(modeParam);
				}
				else if(btnTmp.Index != 1 && btnTmp.Index != 4)
					btnTmp.CheckState = false;
				
			}
			
			// Stage modules are added only when the active mode is one of the supported modes.
			if(CheckScanMode())
			{
				foreach(ToolBarBtn btnTmp in m_ToolBarStageMode.Buttons)
				{
					if(btnTmp.CheckState)
					{
						ScanModeParameter modeParam = new ScanModeParameter();

						modeParam.ModuleID = (string)btnTmp.Tag;
						modeParam.CheckState = btnTmp.CheckState;
						listOfModules.Add(modeParam);
					}
				}
			}

			SetScanMode();

			if (CheckAutoFocus())
			{
				ToolBarBtn btnFocus = m_ToolBarFocus.Buttons[0];

				if(btnFocus.CheckState)
				{
					ScanModeParameter modeParam = new ScanModeParameter();

					modeParam.ModuleID = (string)btnFocus.Tag;
					modeParam.CheckState = btnFocus.CheckState;
					listOfModules.Add(modeParam);
				}
			}
			// With bWithCheck true, the list is published only when its module IDs differ from the
			// published ones; false always publishes. Every call in this class passes true.
			if(bWithCheck)
			{
				CheckAndSetNewList(listOfModules);
			}
			else
			{
				GUISubjectNode.Instance.AquisitionModeWF.Set(listOfModules);
				m_Observer.Update();
			}
		}

		/// <summary>
		/// Copies the GUI stage states onto the stage buttons without publishing a module list.
		/// </summary>
		protected void UpdateStageModeButtons()
		{
			foreach(ToolBarBtn btnStage in m_ToolBarStageMode.Buttons)
			{
				if(btnStage.Index == 0)
					btnStage.CheckState = (bool)GUISubjectNode.Instance.BioMappingState.Get();

				if(btnStage.Index == 1)
					btnStage.CheckState = (bool)GUISubjectNode.Instance.MarkAndFindState.Get();
			}
		}

		/// <summary>
		/// Rebuilds the module list from the buttons' current states, without reading the active
		/// mode, re-validates tile scan calibration, writes both GUI stage states, and always
		/// publishes the result.
		/// </summary>
		protected void UpdateAutoFocusButton()
		{
			ArrayList listOfModules = new ArrayList();
			
			foreach(ToolBarBtn btnTmp in m_ToolBarScanModes.Buttons)
			{
				if(btnTmp.CheckState && btnTmp.Index != 1 && btnTmp.Index != 4)
				{
					ScanModeParameter modeParam = new ScanModeParameter();

					modeParam.ModuleID = (string)btnTmp.Tag;
					modeParam.CheckState = btnTmp.CheckState;
					listOfModules.Add(modeParam);
				}
			}
			
			foreach(ToolBarBtn btnStage in m_ToolBarStageMode.Buttons)
			{
				if(btnStage.CheckState)
				{
					if(btnStage.Index == 0)
					{
						// Because the button is unchecked here, the calibration message is not
						// shown again on later calls unless tile scan is checked again.
						if(!IsCalibrationQualityGood())
						{
							btnStage.CheckState = false;
						}
					}

					ScanModeParameter modeParam = new ScanModeParameter();

					modeParam.ModuleID = (string)btnStage.Tag;
					modeParam.CheckState = btnStage.CheckState;
					listOfModules.Add(modeParam);
				}

				if(btnStage.Index == 0)
					GUISubjectNode.Instance.BioMappingState.Set(btnStage.CheckState);
				if (btnStage.Index == 1)
					GUISubjectNode.Instance.MarkAndFindState.Set(btnStage.CheckState);
			}

			if (CheckAutoFocus())
			{
				ToolBarBtn btnFocus = m_ToolBarFocus.Buttons[0];

				if(btnFocus.CheckState)
				{
					ScanModeParameter modeParam = new ScanModeParameter();

					modeParam.ModuleID = (string)btnFocus.Tag;
					modeParam.CheckState = btnFocus.CheckState;
					listOfModules.Add(modeParam);
				}
			}
			
			GUISubjectNode.Instance.AquisitionModeWF.Set(listOfModules);
			m_Observer.Update();
		}

        /// <summary>
        /// Returns whether the focus module belongs in the module list, and as a side effect sets
        /// the focus button's enabled and checked states and the toolbar's visibility. Outside the
        /// confocal data source it returns false without touching the button.
        /// </summary>
        protected bool CheckAutoFocus()
        {
            // The boxed current type is cast to int and then to the enum so it can be compared.
            EDataSource eType = (EDataSource)(int)ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType.Value;

            if (eType == EDataSource.eDataSourceConfocal)
            {
                bool bIsActive = (bool)ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.IsSeriesScanAutofocusActive.Value;
                bool bHasStage = (bool)ServerStateNode_Root.Instance.Camera.IsAutoFocusHSSupported.Get();
                bool bHasHS = (bool)ServerStateNode_Root.Instance.Camera.CanDoAutoFocusHS.Get();

                // High-speed path: when both the capability and support flags are true, the button
                // mirrors IsAutoFocusHSActive, the toolbar is shown, and the method returns true.
                if (bHasHS)
                {
                    if (bHasStage != false)
                    {
                        ToolBarBtn btnFocus = m_ToolBarFocus.Buttons[0];
                        btnFocus.Enabled = (bHasHS && bHasStage != false) && BaseLicenseHelper.HasAcquisition();
                        btnFocus.CheckState = (bool)ServerStateNode_Root.Instance.Camera.IsAutoFocusHSActive.Get();
                        m_ToolBarFocus.Visible = bHasStage;

                        return bHasHS;
                    }
                }

                // Series-scan path: the button is enabled only with series-scan autofocus
                // capability and the acquisition license, and the toolbar is shown only when best
                // focus is possible. With series-scan capability true and best focus false, the
                // toolbar is hidden and false is returned.
                ToolBarBtn btnSeriesScanAF = m_ToolBarFocus.Buttons[0];

                bool bSeriesScanAF = (bool)ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.CanDoSeriesScanAutofocus.Get();
                bool bCanDoAutofocus = (bool)ServerStateNode_Root.Instance.Microscope.CanDoBestFocus.Get();

				btnSeriesScanAF.Enabled = bSeriesScanAF && BaseLicenseHelper.HasAcquisition();
                btnSeriesScanAF.CheckState = (bool)ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.IsSeriesScanAutofocusActive.Get();

				m_ToolBarFocus.Visible = bCanDoAutofocus;

                if (bSeriesScanAF == true)
                    return bCanDoAutofocus;
                else
                    return false;
            }
            return false;
        }

		/// <summary>
		/// Exact, case-sensitive comparison of m_ScanMode with each supported mode; null entries
		/// are skipped, and an empty list gives false.
		/// </summary>
		protected bool CheckScanMode()
		{
			bool bScanModeAviable = false;

			for(int i = 0; i < m_ScanModeList.Length; i++)
			{
				string strTmpScanMode = (string)m_ScanModeList.GetValue(i);

				if ((strTmpScanMode != null) && (strTmpScanMode.Equals(m_ScanMode)))
				{
					bScanModeAviable = true;
					break;
				}
			}
			
			return bScanModeAviable;
		}

		protected void SetScanMode()
		{
			if(CheckScanMode())
			{
				this.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleScanMode_Caption");
				// The caption is rebuilt from the resource text each time, so the mode is never
				// appended twice; every "!" is removed from the displayed mode.
				this.Text = this.Text + ": " + m_ScanMode.Replace("!", "");
			}
		}

		/// <summary>
		/// Compares the lists by membership of module IDs only, ignoring order and CheckState. Old
		/// {ModuleImageWF, ModuleZScan} against new {ModuleZScan, ModuleImageWF} is not
		/// republished; new {ModuleImageWF, ModuleTScan} is, because ModuleTScan is not found; any
		/// difference in count always republishes.
		/// </summary>
		private bool CheckAndSetNewList(ArrayList listOfModules)
		{
			bool bSetNewModuleList = false;

			ArrayList oldList = (ArrayList)GUISubjectNode.Instance.AquisitionModeWF.Get();

			if(listOfModules.Count == oldList.Count)
			{
				foreach(ScanModeParameter param in listOfModules)
				{
					bool bNewListItem = false;
					foreach(ScanModeParameter oldParam in oldList)
					{
						if(param.ModuleID == oldParam.ModuleID)
							bNewListItem = true;
					}

					if(!bNewListItem)
						bSetNewModuleList = true; //identically Lists but new Item
				}
			}
			else
				bSetNewModuleList = true; //non equal count but not a dublication

			if(bSetNewModuleList)
			{
                GUISubjectNode.Instance.AquisitionModeWF.Set(listOfModules);
                m_Observer.Update(); 
			}
			return bSetNewModuleList;
		}

		/// <summary>
		/// Returns true without checks for cameras whose name contains "Simulator" and for system
		/// types other than eConfoCor. Otherwise a calibration factor that rounds to 0 or 1 at five
		/// decimals counts as uncalibrated: 0.999996 rounds to 1 and fails, while 0.99999 passes.
		/// </summary>
		private bool IsCalibrationQualityGood()
		{
			bool bIsCalibrationQualityGood = true;
			string strCameraName = (string)ServerStateNode_Root.Instance.Camera.CameraName.Get();
			if (strCameraName.IndexOf("Simulator", 0, strCameraName.Length) >= 0 )
				return bIsCalibrationQualityGood;

			// The boxed system type is unboxed as uint, then converted to int and the enum.
			ESystemType systemType = (ESystemType)(int)(uint)ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentSystemType.Get();
			if (systemType != ESystemType.eConfoCor)
				return bIsCalibrationQualityGood;

			double dCalFactor = (double)ServerStateNode_Root.Instance.Camera.Calibration.CalibrationFactor.Get();
			double dCalFactorRnd = Math.Round(dCalFactor, 5);
			if ((dCalFactorRnd == 0) || (dCalFactorRnd == 1))
			{
				bIsCalibrationQualityGood = false;
				// The information message is shown before false is returned, so callers that
				// uncheck tile scan do so after the user has dismissed it.
				RALVONOMessageBox.Show("It is necessary to adjust the calibration prior to the initial use of the system\nor if the quality is not good before you can apply the Tile Scan.\n\nTo perform the calibration change to the Light Path Settings dialog window.\nNext to the camera symbol click the Calibration button.\nFor more information search the Help for the topic 'camera calibration'.", "Information");
			}

			return bIsCalibrationQualityGood;
		}
		
		/// <summary>
		/// Switches the focus button's form when high-speed autofocus capability changes. Losing it
		/// turns a high-speed button into the best-focus form and clears IsAutoFocusHSActive on the
		/// server; gaining it turns a best-focus button into the high-speed form, unchecked.
		/// </summary>
		private void ValidateAutoFocusButtons()
		{
			bool bHasHS = (bool)ServerStateNode_Root.Instance.Camera.CanDoAutoFocusHS.Get();

			ToolBarBtn btnFocus = m_ToolBarFocus.Buttons[0];

			if(btnFocus == null)
				return;

			if ("ModuleAutoFocusHS" == (string)btnFocus.Tag)
			{
				if(bHasHS == false)
				{
					ServerStateNode_Root.Instance.Camera.IsAutoFocusHSActive.Set(bHasHS);
					
					btnFocus.Image    = (Image)ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_BESTFOCUS_24x24");
					btnFocus.DisabledImage    = (Image)ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_BESTFOCUS_24x24_DISABLED");
					btnFocus.Tag      = "ModuleAutoFocus";
					btnFocus.Enabled = (bool)ServerStateNode_Root.Instance.Acquire.CanDoAutoFocus.Get();
					btnFocus.CheckState = false;
					m_tooltipAFToolbar.SetToolTip(btnFocus, ResLibrary.ResObj.Instance.GetString("ID_ToolTip_BestFocus"));
				}
			}
			else if ("ModuleAutoFocus" == (string) btnFocus.Tag)
			{
				if(bHasHS != false)
				{
					btnFocus.Image    = (Image)ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_AUTOFOCUSHS");
					btnFocus.DisabledImage = (Image)ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_AUTOFOCUSHS_DISABLED");
					btnFocus.Tag      = "ModuleAutoFocusHS";
					btnFocus.Enabled  = bHasHS;
					btnFocus.CheckState = false;
					m_tooltipAFToolbar.SetToolTip(btnFocus, "Show Highspeed Autofocus Panel");
				}
			}

			// Republishes the module list so it reflects the new tag and the cleared check state.
			UpdateAutoFocusButton();
		}
    }
}
