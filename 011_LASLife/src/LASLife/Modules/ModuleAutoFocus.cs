/*
 * Builds and runs an autofocus settings panel whose values live in a shared server state tree
 * under HWServerConnection.ServerStateNode_Root. The constructor registers one observer on many
 * state entries, builds a toolbar and four settings panels, fills the combo boxes from server
 * lists, and shows the first page. User edits go through event handlers into Submit methods, which
 * write a server entry and call m_Observer.Update. Server changes come back through
 * m_Observer_UpdateEvent, which tests each entry with HasEntryChanged and refreshes the matching
 * controls. Which panel a toolbar button opens depends on the autofocus subsystem, and all
 * focus-stabilizer setup depends on an AFC-support flag read once at construction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using SoftwarePatterns;
using GUISubject;
using HWServerConnection;

using VelmeTro;	// for LMSUtilities
using VelmeTro.GUI;
using VelmeTro.General;
using VelmeTro.SubControls;

using BRABETIX;
using ResLibrary;
using LASAF.Modules;

namespace LASLife.Modules
{
	/// <summary>
	/// Summary description for ModuleAutoFocus
	/// </summary>

	public class ModuleAutoFocus	:	LMSControlPanel
	{
		#region Members
		private const int NoOfBasePages = 3;
		private const int BACKSPACE = 8;
		#region System Members
		/// <summary>
		/// Receives change notifications for the entries added in Register; its UpdateEvent is
		/// where every server-driven refresh starts, and Dispose releases it.
		/// </summary>
		protected	SoftwarePatterns.IObserver	m_Observer;
		/// <summary>
		/// Shared GUI-state node; its MarkAndFindState and BioMappingState entries decide whether
		/// the Mark&amp;Find workflow button and the stabilizer mode group can be enabled.
		/// </summary>
		private		GUISubjectNode				m_GUISubject;
		#endregion
		/// <summary>
		/// Running vertical layout cursor written by ResizeControls. GetSubPageLocation places the
		/// visible panel 5 pixels below its last value, so ResizeControls must run before
		/// SelectSubPage for a panel to land under the header.
		/// </summary>
		protected   int         				_ypos;
		/// <summary>
		/// Maps server autofocus mode numbers 0, 1 and 2 to display strings. InitComboBoxType
		/// rebuilds it, and m_ComboType_SelectedIndexChanged searches it by value, so the strings
		/// must stay unique.
		/// </summary>
		private     Hashtable					m_NameTable = new Hashtable();
		/// <summary>
		/// Settings panels indexed by panel id: 0 best focus, 1 timelapse workflow, 2 Mark&amp;Find
		/// workflow, 3 focus stabilizer. The order of the Add calls in CreatePages defines these
		/// ids.
		/// </summary>
		protected	System.Collections.ArrayList m_alPanels;
		/// <summary>
		/// Stays -1 until the first successful SelectSubPage call. After that it is the index into
		/// m_alPanels of the panel that is shown.
		/// </summary>
		protected	int							m_nSelectedSubPageID = -1;
				
		#region Designer Members
		private LMSToolBar				m_ConfigToolbar;
		/// <summary>
		/// Its Tag holds an ArrayList of EZUseMode values kept parallel to Items, so a selected
		/// index maps back to a mode without parsing the display text.
		/// </summary>
		private LMSComboBox				m_cbFocusdrive;
		private LMSLabel				m_LabelChannel;
		private LMSComboBox				m_ComboChannels;
		private	LMSLabel				m_LabelType;
		private	LMSComboBox				m_ComboType;
		private	LMSLabel				m_LabelSequence;
		private	LMSComboBox				m_ComboSequence;
		private LMSComboBox				m_ComboAnalyzeType;
		private LMSLabel				m_LabelAnalyseType;
		/// <summary>
		/// Holds N for the "every N-th cycle" timelapse choice. It is enabled only while rbtn24 is
		/// the selected choice.
		/// </summary>
		private RALVONOTextBox				m_txtBoxTimes;
		private LMSLabel				m_labelEstimatedInterval;
		/// <summary>
		/// Holds N for the "every N-th position" Mark&amp;Find choice. It is enabled only while
		/// rbtn44 is the selected choice.
		/// </summary>
		private RALVONOTextBox				m_txtBoxPositions;
		private RALVONOPanel				m_PanelDivTop;
		private ToolTip					m_ConfigToolbarTooltip;
		private	ToolTip					m_RangeLocalTooltip;	
		private	ToolTip					m_RangeGlobalTooltip;

    /// <summary>
    /// The four panels that CreatePages adds to m_alPanels. SelectSubPage makes one of them visible
    /// at a time.
    /// </summary>
    private RALVONOPanel    m_panBestFocusSettings;
    private RALVONOPanel    m_panWFTimelapseSettings;
    private RALVONOPanel    m_panWFXYSettings;
    private RALVONOPanel    m_panFocusStabilizerSettings;
		private RALVONOTextBox      m_TextBoxCaptureRange;
		private	RALVONOTextBox				m_TextBoxNumberOfSteps;
		private	RALVONOFrameLabel			m_FrameLabelPrecision;
		private	LMSLabel				m_LabelCaptureRange;
		private	LMSLabel				m_LabelPrecisionSpeed;	
		private	LMSLabel				m_LabelPrecisionAccuracy;
		private	LMSLabel				m_LabelNumberOfSteps;
		private	LMSRadioButton			m_RadioPrecision1;
		private	LMSRadioButton			m_RadioPrecision2;
		private RALVONOTrackBar				m_TrackBarPrecision;
		private	LMSLabel				m_LabelFocusDrive;
		/// <summary>
		/// Timelapse workflow choices: rbtn22 is first cycle only, rbtn23 every cycle, rbtn24 every
		/// N-th cycle.
		/// </summary>
		private	LMSRadioButton			rbtn22;
		private	LMSRadioButton			rbtn23;
		private	LMSRadioButton			rbtn24;
		/// <summary>
		/// Mark&amp;Find workflow choices: rbtn42 is first position only, rbtn43 every position,
		/// rbtn44 every N-th position.
		/// </summary>
		private	LMSRadioButton			rbtn42;
		private	LMSRadioButton			rbtn43;
		private	LMSRadioButton			rbtn44;
		private	LMSLabel				m_lblObjective;
		private	LMSLabel				m_lblObjective2;
		private	LMSCheckBox				m_chboxFSActivate;
		private	RALVONOFrameLabel			m_FrameLabelOperationMode;
		/// <summary>
		/// Shows PSD offsets relative to their zone. Every value written to it first has its zone
		/// multiple of 10000 removed, as worked out by GetFocusStabilizerZoneIdentifier.
		/// </summary>
		private FocusStabilizerZPositionDisplayControl	m_FSZPositionDisplayControl;
    private LMSRadioButton      m_RadioFSActivateHold;
    private LMSRadioButton      m_RadioFSUseInExperiment;
    private LMSCheckBox         m_chboxFSSetPosition;
    private LMSButton           m_btnFSStoreAFCPos;
    private LMSButton           m_btnFSRecallAFCPos;

    /// <summary>
    /// Scan-dependent enablers that wrap the toolbar, the subsystem combo and each of the four
    /// panels, one enabler per control.
    /// </summary>
    private ScanDependentEnabler   m_Headenabler1;
    private ScanDependentEnabler   m_Headenabler2;
    private ScanDependentEnabler   m_enablerSubPage0;
    private ScanDependentEnabler   m_enablerSubPage1;
    private ScanDependentEnabler   m_enablerSubPage2;
    private ScanDependentEnabler   m_enablerSubPage3;

    /// <summary>
    /// Current data source. It is read in the constructor, again in every ResizeControls call and
    /// on a DataSourceType change. Camera sources hide the sequence controls, and only confocal
    /// sources take part in the sequence branches of the observer handler.
    /// </summary>
    private EDataSource m_SystemType;
    private LMSLabel m_lblAutoFocusSystem;
    private LMSComboBox m_cbAutoFocusSubsystem;
    /// <summary>
    /// Offset kept for the Store and Recall buttons. -2 means nothing is stored, and every test
    /// uses &gt; 0, so any value that is zero or negative counts as empty.
    /// </summary>
    private	double			m_dblFSStoredOffset = -2;

    private ModuleFocusStabilizerStatusDisplay m_ModuleLEDAFStatusDisplay;
    private RALVONOPanel m_PanelDivTopOptional;

    /// <summary>
    /// Filled by InitComboBoxSubsystems with one EAutoFocusSubsystem for each combo item, in item
    /// order. It stays null when AFC is not supported.
    /// </summary>
    private ArrayList m_alDisplayedSubsystems = null; // AF Systems depends on the AFC Hardeware; depending on this the combox list must differ

    /// <summary>
    /// Maps each LED status to a color by its position in the server's LEDStatusColorList. It is
    /// null unless AFC is supported.
    /// </summary>
    private Dictionary<EAFCLEDStatus, EAFCLEDColor> m_dictFSStatusColors = null;
    /// <summary>
    /// Read once in the constructor. It gates all focus-stabilizer setup, the header layout, the
    /// height reserve and several observer branches.
    /// </summary>
    private bool m_bIsFocusStabilizerSupported = false;

    private ToolBarBtn ToolBarButtonSetup;
    /// <summary>
    /// Created lazily by UpdateSubsystem only for the AFC + Best Focus subsystem. When another
    /// subsystem is chosen it is disposed and set back to null.
    /// </summary>
    private ToolBarBtn ToolBarButtonSetup2;
    private ToolBarBtn ToolBarButtonWorkflowT;
    private ToolBarBtn ToolBarButtonWorkflowXY;
    #endregion
		#endregion

		#region Standard
		public ModuleAutoFocus()
		{
			LinkHelp("DLG_acquire_autofocus.html");

			m_GUISubject = GUISubjectNode.Instance;

			# region Register Observer
			// The observer must exist before Register runs, because Register adds every watched
			// entry to it.
			m_Observer = SoftwarePatterns.SubjectManager.CreateObserver("ModuleAutoFocus");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(m_Observer_UpdateEvent);

			// Read before CreateControls because CreatePages uses the data source to hide the
			// sequence controls for camera sources.
			m_SystemType = (EDataSource)(int)(uint)HWServerConnection.ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType.Get(); // comboBoxType is also part of the autofucs settings
            // Read before CreateControls because CreateToolbar and CreatePages show, hide and size
            // the AFC controls from this flag.
            m_bIsFocusStabilizerSupported = HWServerConnection.ServerStateNode_Root.Instance.Microscope.IsAFCSupported.Value; // is only relevant once
            
            Register(); // register all observers
			# endregion
			
			// InitControl must run first: it creates m_alPanels, which CreatePages fills and
			// ResizeControls iterates.
			InitControl();
            CreateControls();
            ResizeControls();

            // The combo boxes can only be filled after CreateControls has built them. Each Init
            // call reads its list and its current value from the server.
            InitComboBoxType(true);
            InitComboBoxChannel(true);
            InitComboBoxSequence(true);
            InitComboBoxAnalyzeType();
            InitComboBoxZPositionMode();
            // AFC-only setup, in a required order. InitComboBoxSubsystems must come before
            // UpdateSubsystem, which looks up the subsystem in m_alDisplayedSubsystems.
            // GetFocusStabilizerLEDStatusColors must come before the UpdateSubPage call below,
            // which reads the color map.
            if (m_bIsFocusStabilizerSupported)
            {
                InitComboBoxSubsystems();
                InitCheckBoxFocusStabilizerActivate();
                GetFocusStabilizerLEDStatusColors();
                InitFocusStabilizerModeControls();
                UpdateSubsystem();
            }

            // Shows the page for toolbar id 0. With a stabilizer subsystem, CalculateSubPageID can
            // turn that into panel 3, and UpdateSubPage then loads the values for whichever panel
            // was chosen.
            SelectSubPage(0, true);
			UpdateSubPage(m_nSelectedSubPageID);
		}

		/// <summary>
		/// The observer is disposed and dropped only on explicit disposal; the base class then
		/// handles the rest.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(m_Observer != null)
					m_Observer.Dispose();
				m_Observer = null;
			}
			base.Dispose(disposing);
		}


        #endregion

        #region Overridden Methods
		/// <summary>
		/// Every resize runs the full layout again, which also re-reads the data source, autofocus
		/// mode and sequence capability from the server.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			ResizeControls();
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
		}

		protected override void OnLocationChanged(EventArgs e)
		{
			base.OnLocationChanged(e);
		}
		#endregion

		#region Observer
		/// <summary>
		/// Adds the server and GUI-state entries whose changes m_Observer_UpdateEvent tests with
		/// HasEntryChanged. An entry for a new observer branch needs adding here as well.
		/// </summary>
		private void Register()
		{
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.CanDoSeriesScanAutofocus);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.IsSeriesScanAutofocusActive);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.AutofocusChannel);
			// The length of the sequence list comes from CurrentBlock.Count, so a change to its
			// count entry rebuilds the sequence combo.
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.CountEntry);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.AutofocusSequence);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.CanDoAutoFocusSequence);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.AutoFocusModeList);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.CanDoRedoEveryNTimePoints);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.CurrentAutoFocusMode);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.RedoEveryNTimePoints);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.AutofocusChannelList);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.CanDoFirstPositionOnly);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.IsFirstPositionOnly);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.AFAnalyseType);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.AFAnalyseTypeList.UpdateFlag);	
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.FocusRange);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.Precision);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.ZUseMode);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.UseFixSliceCount);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.FixSliceCount);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.Subsystem);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.AFCOffset);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ZUseModeList);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ActiveScanMode);
			m_Observer.Register(m_GUISubject.MarkAndFindState);
			m_Observer.Register(m_GUISubject.BioMappingState);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.TStackInfo.DelayTime);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.CanDoConfocal); // Scan dependent components
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Microscope.SlotPosition);

            // AFC hardware entries feed the LED status display, the zone position display and the
            // operation-mode controls.
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ZPosition);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Microscope.AFC.StatusLED1);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Microscope.AFC.StatusLED2);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Microscope.AFC.IsMirrorActive);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Microscope.AFC.IsHoldCurrentZPos);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Microscope.AFC.CurrentOffset);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Microscope.AFC.SetPointOffset);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Microscope.AFC.ZoneRangeMin);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Microscope.AFC.ZoneRangeMax);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Stage.PointListSize);

		}
		#endregion

		#region Init
		/// <summary>
		/// Creates the panel list and sets the first caption. With AFC support, UpdateSubsystem
		/// later replaces the caption with the selected subsystem's name.
		/// </summary>
		protected void InitControl()
		{
			m_alPanels = new ArrayList();
            Text = "Autofocus: Best Focus";
			this.Name = "ModuleAutoFocus";
		}
		#endregion

		#region Create"Controls"

		/// <summary>
		/// The toolbar is built before the pages because UpdateSubpageSelection, called at the end,
		/// indexes the toolbar buttons by position.
		/// </summary>
		private void CreateControls()
		{
			Graphics Graph = Graphics.FromHwnd(IntPtr.Zero);
			Font Font;
			SizeF Size;
			Font = FontHelper.GetUnivers57Font(8f, System.Drawing.FontStyle.Regular);
			Size = Graph.MeasureString(ResLibrary.ResObj.Instance.GetString("ID_ModuleAutoFocus_Sequence"), Font);
			Graph.Dispose();

            CreateToolbar();
            CreatePages();
            // On AFC systems the mode controls start disabled. InitFocusStabilizerModeControls
            // enables them later if hold is available.
            if (m_bIsFocusStabilizerSupported) EnableControlsGroupFSMode(false);
            // Sets which workflow buttons are enabled from the scan mode, the Mark&Find state and
            // the subsystem.
            UpdateSubpageSelection();
		}

        /// <summary>
        /// Builds the status-to-color map with the status taken as the array position: for a list
        /// of three colors, statuses 0, 1 and 2 map to elements 0, 1 and 2.
        /// </summary>
        private void GetFocusStabilizerLEDStatusColors()
        {
            if (m_bIsFocusStabilizerSupported)
            {
                Array aLEDStatusColors = (Array)HWServerConnection.ServerStateNode_Root.Instance.Microscope.AFC.LEDStatusColorList.Get();
                m_dictFSStatusColors = new Dictionary<EAFCLEDStatus, EAFCLEDColor>();

                // An empty list leaves the map empty, so every later lookup misses.
                if (aLEDStatusColors.Length > 0)
                {
                    for (int i = 0; i < aLEDStatusColors.Length; i++)
                    {
                        EAFCLEDColor eColor = (EAFCLEDColor)aLEDStatusColors.GetValue(i);
                        // Keys are the loop index, so Add never meets a duplicate key.
                        m_dictFSStatusColors.Add((EAFCLEDStatus)i, eColor);
                    }
                }
            }
        }

		/// <summary>
		/// Server channel numbers start at 1 and combo indices at 0: channel 3 selects index 2. A
		/// value of 0 or one past the list leaves the selection unchanged.
		/// </summary>
		private	void InitComboBoxChannel (bool bUpdateList)
		{
			if (bUpdateList)
			{
				// With bUpdateList false the items are kept and only the selection is synced
				// again, which is what a change of channel number alone needs.
				m_ComboChannels.Items.Clear();

				Array aNames = (Array) HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.AutofocusChannelList.Get();

				// The foreach casts each element to string, so the server list must hold strings
				// only.
				foreach (string s in aNames) m_ComboChannels.Items.Add(s);
			}
			{
				// Runs whether or not the list was rebuilt, and turns the server channel number
				// into a combo index by subtracting 1.
				int nChannel = (int)HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.AutofocusChannel.Get();
				nChannel--;
				if (nChannel >= 0 && nChannel < m_ComboChannels.Items.Count)
				{
					m_ComboChannels.SelectedIndexWithoutEvent = nChannel;
				}
			}
		}

		/// <summary>
		/// Only confocal sources that support sequences get a list, named "Scan 1" to "Scan N" from
		/// the current block count; otherwise the combo is left as it was. The server sequence
		/// starts at 1: sequence 2 selects "Scan 2" at index 1.
		/// </summary>
		private	void InitComboBoxSequence (bool bUpdateList)
		{
			if (m_SystemType == EDataSource.eDataSourceConfocal)
			{
				bool bCanDoSequence = (bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.CanDoAutoFocusSequence.Get();

				if (bCanDoSequence)
				{
					int nCount = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.Count;
					string s;

					if (bUpdateList)
					{
						m_ComboSequence.Items.Clear();

						for (int i=0; i<nCount; ++i)
						{
							s = "Scan " + (i+1).ToString();

							m_ComboSequence.Items.Add(s);
						}
					}

					// Read after the list is rebuilt, so the bounds check uses the new item count.
					int nSequence = (int)HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.AutofocusSequence.Get();
					--nSequence;

					if (nSequence >= 0 && nSequence < m_ComboSequence.Items.Count)
					{
						m_ComboSequence.SelectedIndexWithoutEvent = nSequence;
					}
				}
			}
		}

        /// <summary>
        /// Lists the subsystems the server offers, leaving out FocusStabilizerExperiment, which
        /// UpdateSubsystem shows as continuous AFC. m_alDisplayedSubsystems keeps the enum for each
        /// shown item in the same order: for server values [BestFocus, FocusStabilizerExperiment,
        /// FocusStabilizerContinuous], "Best Focus" is item 0 and "Adaptive Focus Control" is item
        /// 1.
        /// </summary>
        private void InitComboBoxSubsystems()
        {
            m_alDisplayedSubsystems = new ArrayList(); // List of indices which are displayed; will be used for selecting the coorect subsystem
            m_cbAutoFocusSubsystem.Items.Clear();
            string strSubsystem = ""; // Text for combobox display
            bool bItem = false;

			if (m_bIsFocusStabilizerSupported) // Focus Stabilizer is AutoFocus object; 
            {
                Array aSubsystems = (Array)HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.SubsystemsArray.Get(); // Possible Values
                int nValue = (int)HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.Subsystem.Value; // Current Value

                if (aSubsystems.Length > 0)
                {
                    for (int i = 0; i < aSubsystems.Length; i++)
                    {
                        bItem = false;
                        EAutoFocusSubsystem eConstValue = (EAutoFocusSubsystem)aSubsystems.GetValue(i);

                        switch (eConstValue)
                        {
                            case EAutoFocusSubsystem.BestFocus:
                                strSubsystem = "Best Focus";
                                bItem = true;
                                break;

                            case EAutoFocusSubsystem.FocusStabilizerContinuous:
                                strSubsystem = "Adaptive Focus Control";
                                bItem = true;
                                break;

                            case EAutoFocusSubsystem.FocusStabilizerExperiment:
                                // Empty
                                break;

                            case EAutoFocusSubsystem.FocusStabilizerWithBestFocus:
                                strSubsystem = "Adaptive Focus Control + Best Focus";
                                bItem = true;
                                break;
                        }

                        // The experiment value and any value not named in the switch are skipped
                        // in both lists, so the items and m_alDisplayedSubsystems stay the same
                        // length.
                        if (bItem)
                        {
                            m_cbAutoFocusSubsystem.Items.Add(strSubsystem);
                            m_alDisplayedSubsystems.Add(eConstValue); // Only valid values are displayed
                        }
                    }
                }
            }
        }

		/// <summary>
		/// Rebuilds m_NameTable, optionally rebuilds the item list, then selects the item for the
		/// current server mode. A mode with no entry in the table is shown as its number, but the
		/// selection is looked up through the table, so such a mode has no name to find and no item
		/// is selected from it.
		/// </summary>
		private	void InitComboBoxType (bool bUpdateList)
		{
			Array aModes = (Array)HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.AutoFocusModeList.Get();

			// Cleared before refilling because Hashtable.Add throws on a key that is already
			// present, and this method runs many times.
			m_NameTable.Clear();
			m_NameTable.Add(1, "EveryChannel");
			m_NameTable.Add(2, "FirstChannelOnly");
			m_NameTable.Add(0, "Select Channel for refocusing");

			if (bUpdateList)
			{
				m_ComboType.Items.Clear();

				string strName;

				// Each list element is unboxed to int, and the items keep the server's order.
				foreach (int nMode in aModes)
				{
					if (m_NameTable.ContainsKey(nMode))
					{
						strName = (string)m_NameTable[nMode];
						m_ComboType.Items.Add(strName);
					}
					else
					{
						m_ComboType.Items.Add(nMode.ToString());
					}
				}
			}
			{
				// new selection
				if (m_NameTable.Count > 0)
				{
					// The mode is read fresh each time, so this also serves as a plain resync when
					// the list is kept.
					int nMode = (int)HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.CurrentAutoFocusMode.Get();
					string sName = (string)m_NameTable[nMode];
					
					int nIndex = m_ComboType.Items.IndexOf(sName);

					if (nIndex >= 0 && nIndex < m_ComboType.Items.Count)
					{
						m_ComboType.SelectedIndex = nIndex;
					}
				}
			}
		}

		/// <summary>
		/// Fills the combo from the server's analyse-type list, then removes types the setup cannot
		/// use: indexWeightedAvg when ATLMode is not 100, and the weighted-average and FAST score
		/// types when confocal is unavailable. Any exception is traced, and the combo keeps
		/// whatever state it had reached.
		/// </summary>
		private	void InitComboBoxAnalyzeType()
		{
			try
			{
				m_ComboAnalyzeType.Items.Clear();
				foreach (HWServerConnection.ServerStateNode_AutoFocusAnalyseType_Entry af in HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.AFAnalyseTypeList)
				{
					m_ComboAnalyzeType.Items.Add(new ComboItem((string)af.AnalyseName.Get(), (EAutoFocusAnalyseType)af.AnalyseType.Value));
				}

				// if ATLMode is not 100 then remove indexWeightedAvg
				if (HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Value != 100)
					m_ComboAnalyzeType.Items.Remove(new ComboItem("", EAutoFocusAnalyseType.indexWeightedAvg));

				// Items to remove, and the item to select below, are passed as new ComboItem
				// objects that carry the enum ID with a placeholder name.
				if (!HWServerConnection.ServerStateNode_Root.Instance.Confocal.CanDoConfocal.Value)
				{
					m_ComboAnalyzeType.Items.Remove(new ComboItem("", EAutoFocusAnalyseType.indexWeightedAvg));
					m_ComboAnalyzeType.Items.Remove(new ComboItem("", EAutoFocusAnalyseType.FASTScoreBasedLATZ));
					m_ComboAnalyzeType.Items.Remove(new ComboItem("", EAutoFocusAnalyseType.FASTScoreBased));
				}

				m_ComboAnalyzeType.Selected = new ComboItem("Dummy", (EAutoFocusAnalyseType)HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.AFAnalyseType.Value);

				// Both controls are set visible on every pass that reaches this point.
				m_LabelAnalyseType.Visible = true;
				m_ComboAnalyzeType.Visible = true;
			}
			catch (Exception ex)
			{
				DebugTracer Trace = new DebugTracer();
				Trace.Write(ex);
				Trace.Trace();
			}
		}

		/// <summary>
		/// Rebuilds the focus-drive combo from ZUseModeList and stores the enum list in the Tag, so
		/// index i maps to alModes[i]. Each label is the resource string named after the enum, or
		/// the plain enum name if that lookup throws. The current mode is selected by matching its
		/// int value; with no match nothing is selected.
		/// </summary>
		private	void InitComboBoxZPositionMode ()
		{
			try
			{
				Array aModes = (Array)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ZUseModeList.Get();
				int nCurrentMode = HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.ZUseMode.Value;

				m_cbFocusdrive.Items.Clear();
				ArrayList alModes = new ArrayList();
				// The Tag holds the same list object that is filled below, so its indices stay
				// parallel with Items.
				m_cbFocusdrive.Tag = alModes;

				if (aModes.Length > 0)
				{
					for (int i = 0; i < aModes.Length; i++)
					{
						EZUseMode eMode = (EZUseMode)aModes.GetValue(i);

						try
						{
							m_cbFocusdrive.Items.Add(ResObj.Instance.GetString(eMode.ToString())); // ResLibrary
						}
						catch (Exception ex)
						{
							DebugSystem.Trace(ex.ToString());
							System.Console.WriteLine("Exception :" + ex.Message);
							m_cbFocusdrive.Items.Add(eMode.ToString());
						}

						// Added whether or not the resource lookup failed, which keeps alModes and
						// Items the same length.
						alModes.Add(eMode);

						if ((int)eMode == nCurrentMode)
						{
							m_cbFocusdrive.SelectedIndexWithoutEvent = i;
						}
					}
				}

				// With zero or one mode there is nothing to choose, so the combo is disabled.
				if (aModes.Length <= 1)
				{
					m_cbFocusdrive.Enabled = false;
				}
				else
				{
					m_cbFocusdrive.Enabled = true;
				}
			}
			catch (Exception ex)
			{
				// A failure outside the per-item lookup is traced and also shown to the user in a
				// message box.
				DebugSystem.Trace(ex.ToString());
				System.Console.WriteLine("Exception :" + ex.Message);
				RALVONOMessageBox.Show("Can't initialize z position mode.");
			}
		}

        /// <summary>
        /// Starts in Continuous mode and enables the mode group only when IsFSHoldAvailable reports
        /// an active, servoing mirror.
        /// </summary>
        private void InitFocusStabilizerModeControls()
        {
            // Set initial RadioButton selection to first option ("HoldZPositionMode")
            m_RadioFSActivateHold.Checked = true;
            if (IsFSHoldAvailable()) 
            {
                EnableControlsGroupFSMode(true);
            }
            else 
            {
                EnableControlsGroupFSMode(false);
            }
		}

        /// <summary>
        /// Copies the server's mirror-active flag into the AFC On/Off box.
        /// </summary>
        private void InitCheckBoxFocusStabilizerActivate()
        {
            bool bIsActive = HWServerConnection.ServerStateNode_Root.Instance.Microscope.AFC.IsMirrorActive.Value;
            m_chboxFSActivate.Checked = bIsActive;
        }
		#endregion
		#region ResizeControls

		/// <summary>
		/// Lays out the header from top to bottom with _ypos: the optional subsystem row and
		/// divider, the toolbar, then the top divider. Every panel is widened to the control width
		/// minus 10. It also refreshes enable states: the channel controls need StandardRecall
		/// mode, and the sequence controls also need sequence support and a source that is not a
		/// camera.
		/// </summary>
		private	void ResizeControls ()
		{
			SetPrecisionControlsLocations();

			m_SystemType = (EDataSource)(int)(uint)HWServerConnection.ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType.Get();
			bool bIsImage = (m_SystemType == EDataSource.eDataSourceCamera);

			EAutoFocusMode mode = (EAutoFocusMode)HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.CurrentAutoFocusMode.Get();
			bool bState = (mode == EAutoFocusMode.StandardRecall);

			m_ComboChannels.Enabled = bState;
			m_LabelChannel.Enabled  = bState;

			bool bCanDoSequence = (bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.CanDoAutoFocusSequence.Get();

			bCanDoSequence &= (mode == EAutoFocusMode.StandardRecall);
			bCanDoSequence &= (!bIsImage);
			m_LabelSequence.Enabled = bCanDoSequence;
			m_ComboSequence.Enabled = bCanDoSequence;

			{
				int nMaxHeight = 0;

				foreach (RALVONOPanel p in m_alPanels)
				{
					p.Width = Width - 10;

					if (p.Height > nMaxHeight)
					{
						nMaxHeight = p.Height;
					}
				}
			}

			// The header starts 30 pixels down. With AFC, _ypos then moves to the bottom of the
			// optional divider plus 7 before the toolbar is placed.
			_ypos = 30;

            if (m_bIsFocusStabilizerSupported)
            {
                m_lblAutoFocusSystem.Location = new Point(12, _ypos);
                m_cbAutoFocusSubsystem.Location = new Point(m_lblAutoFocusSystem.Right, _ypos);

                m_PanelDivTopOptional.Width = Width - 10;
                m_PanelDivTopOptional.Location = new Point(5, m_cbAutoFocusSubsystem.Bottom + 7);
                _ypos = m_PanelDivTopOptional.Bottom + 7;
            }

			m_ConfigToolbar.Location = new Point(10, _ypos);

			_ypos += m_ConfigToolbar.Height;

			m_PanelDivTop.Width = Width - 10;
			_ypos += 10;
			m_PanelDivTop.Location = new Point(5, _ypos);

			// Placed so its right edge sits 20 pixels inside this control's right edge, level with
			// the top of the toolbar.
			m_ModuleLEDAFStatusDisplay.Location = new System.Drawing.Point(this.Right - m_ModuleLEDAFStatusDisplay.Width - 20, m_ConfigToolbar.Top);
		}
		#endregion

		#region EventHandler

		/// <summary>
		/// Clicking the background moves keyboard focus to this control.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown (e);
			base.Focus();
		}

		/// <summary>
		/// Button.Index is the id given at creation (Setup 0, timelapse 1, Mark&amp;Find 2, second
		/// setup 3), not the button's position. In AFC + Best Focus, Setup (0) therefore opens
		/// stabilizer panel 3 and Setup2 (3) opens best-focus panel 0 through CalculateSubPageID.
		/// </summary>
		private void m_ConfigToolbar_ButtonClick(object sender, EventArgs e)
		{
            LMSToolBar.ToolBarBtnClickEventArgs oEventArgs = (LMSToolBar.ToolBarBtnClickEventArgs)e;

            ToolBarBtn oBtn = oEventArgs.Button;
            if (oBtn != null)
            {
                int nID = oBtn.Index;
                SelectSubPage(nID, true);
                UpdateSubPage(m_nSelectedSubPageID);
            }
		}

		private void m_cbFocusdrive_SelectedIndexChanged(object sender, EventArgs e)
		{
			SubmitZPositionMode(true);
		}

        /// <summary>
        /// Submits the choice, which already runs UpdateSubsystem, SelectSubPage and UpdateSubPage,
        /// then refreshes the page again. For AFC + Best Focus it switches to On demand mode,
        /// clears the hold and the experiment offset, and unticks the set-position box. Finally it
        /// syncs the mode controls from the server.
        /// </summary>
        private void m_cFocusSubsystem_SelectedIndexChanged(object sender, EventArgs e)
        {
            SubmitNewSubsystem(true);
            SelectSubPage(0, true);
            UpdateSubPage(m_nSelectedSubPageID);

            EAutoFocusSubsystem eActiveSubsystem = (EAutoFocusSubsystem)HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.Subsystem.Value;
            if (eActiveSubsystem == EAutoFocusSubsystem.FocusStabilizerWithBestFocus)
            {
                m_RadioFSUseInExperiment.Checked = true;
                SetCheckboxFSSetPointText();
                FocusStabilzerActivateAndHoldZPos(false);
                FocusStabilizerUseInExperiment(false);
                m_chboxFSSetPosition.Checked = false;
            }

            UpdateFocusStabilizerModeControls();
        }

		private	void TrackBarPrecision_ValueChanged(object sender, EventArgs e)
		{
			SubmitPrecision(true);
		}

		/// <summary>
		/// When UseFixSliceCount is true, the second radio is selected, the step box is shown and
		/// the trackbar is disabled. When it is false, the first radio is selected and the trackbar
		/// is enabled.
		/// </summary>
		private	void UpdatePrecisionControls()
		{
			m_RadioPrecision2.Checked = HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.UseFixSliceCount.Value;
			m_RadioPrecision1.Checked = !m_RadioPrecision2.Checked;
			
			// number of slices textlabel/-box is only visible if Precision control setting is set to "speedOrAccuray = 2"
			if(m_TextBoxNumberOfSteps != null)
			{
				m_TextBoxNumberOfSteps.Visible = HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.UseFixSliceCount.Value;
				m_TrackBarPrecision.Enabled = !m_TextBoxNumberOfSteps.Visible;
			}

		}

		/// <summary>
		/// Each precision radio carries its UseFixSliceCount value in Tag (false for the first,
		/// true for the second). The server is written only when that value differs, and the
		/// controls are refreshed either way.
		/// </summary>
		private	void RadioButton_Click(object sender, EventArgs e)
		{
			LMSRadioButton rbutton = sender as LMSRadioButton;

			if (rbutton != null)
			{
				if (HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.UseFixSliceCount.Value != (bool)rbutton.Tag)
				{
					HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.UseFixSliceCount.Value = (bool)rbutton.Tag;
					m_Observer.Update();
				}
			}

			UpdatePrecisionControls();
		}

		
		/// <summary>
		/// Writes the channel number, starting at 1 (index 0 writes 1), and only when the server
		/// reports that series-scan autofocus is possible.
		/// </summary>
		private void m_ComboChannels_SelectedIndexChanged(object sender, EventArgs e)
		{
			bool bCanDoSeries = (bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.CanDoSeriesScanAutofocus.Get();

			if (bCanDoSeries)
			{
				if (m_ComboChannels.SelectedIndex >= 0 && m_ComboChannels.SelectedIndex < m_ComboChannels.Items.Count)
				{
					int nChannel = m_ComboChannels.SelectedIndex + 1;
					HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.AutofocusChannel.Set(nChannel);
					m_Observer.Update();
				}
			}
		}

		/// <summary>
		/// Maps the chosen text back to a mode through m_NameTable, so a numeric item shown for an
		/// unnamed mode is ignored. After writing, the layout is run again because channel and
		/// sequence enabling depend on the mode. The workflow buttons are re-evaluated because mode
		/// 0 disables them.
		/// </summary>
		private void m_ComboType_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (m_ComboType.SelectedIndex >= 0 && m_ComboType.SelectedIndex < m_ComboType.Items.Count && m_NameTable.Count > 0)
			{
				int nMode = 0;
				string sName = (string)m_ComboType.Items[m_ComboType.SelectedIndex];

				if (m_NameTable.ContainsValue(sName))
				{
					// Linear scan of the table for the matching string. The names are unique, so
					// one entry matches.
					foreach (DictionaryEntry De in m_NameTable)
					{
						if (sName.CompareTo((string)De.Value) == 0)
						{
							nMode = (int)De.Key;
						}
					}

					HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.CurrentAutoFocusMode.Set(nMode);
					ResizeControls();
					m_Observer.Update();
					UpdateSubpageSelection();
				}
			}
		}

		/// <summary>
		/// Server sequence numbers start at 1, so index 0 writes 1. Nothing is written when the
		/// server reports that sequences are not possible.
		/// </summary>
		private void m_ComboSequence_SelectedIndexChanged(object sender, EventArgs e)
		{
			bool bCanDoSequence  = (bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.CanDoAutoFocusSequence.Get();
			int nSeqenceLength  = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.Count;

			if (bCanDoSequence)
			{
				if (m_ComboSequence.SelectedIndex >= 0 && m_ComboSequence.SelectedIndex < m_ComboSequence.Items.Count)
				{
					int nSequence = m_ComboSequence.SelectedIndex + 1;
					HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.AutofocusSequence.Set(nSequence);
					m_Observer.Update();
				}
			}
		}

		/// <summary>
		/// Writes only on a real change, so choosing the same type again does not start another
		/// observer round.
		/// </summary>
		private	void m_ComboAnalyzeType_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (m_ComboAnalyzeType.SelectedIndex >= 0 && m_ComboAnalyzeType.SelectedIndex < m_ComboAnalyzeType.Items.Count)
			{
				EAutoFocusAnalyseType oldtype = (EAutoFocusAnalyseType)HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.AFAnalyseType.Get();
				EAutoFocusAnalyseType type    = (EAutoFocusAnalyseType)((ComboItem)m_ComboAnalyzeType.SelectedItem).ID;

				if (oldtype != type)
				{
					HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.AFAnalyseType.Set((int)type);
					m_Observer.Update();
				}
			}
		}

        /// <summary>
        /// Text that cannot be parsed falls back to the server's current range. SubmitRangeValue
        /// then restores the box text and writes nothing, because old and new are equal.
        /// </summary>
        private void OnGlobalRangeSubmitted(object sender, EventArgs e)
        {
            int nOld = (int)HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.FocusRange.Get();
            int nNew = CovertTextToInt(m_TextBoxCaptureRange.Text, nOld);
            SubmitRangeValue(nOld, nNew);
        }

		private void OnFixSliceCountSubmitted(object sender, EventArgs e)
		{
			SubmitSliceCount(true);
		}

		/// <summary>
		/// With false it copies the server value into the box and unhooks the submit handler around
		/// that assignment, so the assignment cannot reach OnFixSliceCountSubmitted. With true it
		/// parses the box, falls back to the server value, and writes the result without comparing
		/// it to the old value.
		/// </summary>
		private void SubmitSliceCount(bool bUpdateObserver)
		{
			if(!bUpdateObserver)
			{
				m_TextBoxNumberOfSteps.TextSubmitted -= new EventHandler(OnFixSliceCountSubmitted);
				this.m_TextBoxNumberOfSteps.Text = HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.FixSliceCount.Value.ToString();
				m_TextBoxNumberOfSteps.TextSubmitted += new EventHandler(OnFixSliceCountSubmitted);
				return;
			}


			int nNew = CovertTextToInt(m_TextBoxNumberOfSteps.Text, HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.FixSliceCount.Value);
			HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.FixSliceCount.Value = nNew;
			m_Observer.Update();
		}

		/// <summary>
		/// Choosing "every N positions" raises a stored iterator below 1 to 1 on the server before
		/// showing it, so -1 becomes 1. Then it writes the mode.
		/// </summary>
		private void OnSubPage4_rbtn44_Click(object sender, EventArgs e)
		{
			m_txtBoxPositions.Enabled = true;

			int nIterator = (int)HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.WorkflowXYIterator.Get();
			if (nIterator < 1)
			{
				nIterator = 1;
				HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.WorkflowXYIterator.Set(nIterator);
			}

			m_txtBoxPositions.Text = nIterator.ToString();

			SubmitWorkflowXYMode(EAutoFocusHSWorkflowXY.eWorkflowXYEveryNPos, true);
		}

		/// <summary>
		/// Fixed choices disable the N box but leave its text as it was.
		/// </summary>
		private void OnSubPage4_rbtn43_Click(object sender, EventArgs e)
		{
			m_txtBoxPositions.Enabled = false;
			SubmitWorkflowXYMode(EAutoFocusHSWorkflowXY.eWorkflowXYAllPos, true);
		}

		private void OnSubPage4_rbtn42_Click(object sender, EventArgs e)
		{
			m_txtBoxPositions.Enabled = false;
			SubmitWorkflowXYMode(EAutoFocusHSWorkflowXY.eWorkflowXYFirstPos, true);
		}

		/// <summary>
		/// Same rule as rbtn44, for the timelapse iterator: a stored value below 1 is raised to 1
		/// and written back before the mode is submitted.
		/// </summary>
		private void OnSubPage2_rbtn24_Click(object sender, EventArgs e)
		{
			m_txtBoxTimes.Enabled = true;

			int nIterator = (int)HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.WorkflowTimelapseIterator.Get();
			if (nIterator < 1)
			{
				nIterator = 1;
				HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.WorkflowTimelapseIterator.Set(nIterator);
			}

			m_txtBoxTimes.Text = nIterator.ToString();

			SubmitWorkflowTimelapseMode(EAutoFocusHSWorkflowTimelapse.eWorkflowTimelapseEveryNTime, true);
			ShowEstimatedInterval(true);
		}

		private void OnSubPage2_rbtn23_Click(object sender, EventArgs e)
		{
			m_txtBoxTimes.Enabled = false;
			SubmitWorkflowTimelapseMode(EAutoFocusHSWorkflowTimelapse.eWorkflowTimelapseAllTime, true);
			ShowEstimatedInterval(false);
		}

		private void OnSubPage2_rbtn22_Click(object sender, EventArgs e)
		{
			m_txtBoxTimes.Enabled = false;
			SubmitWorkflowTimelapseMode(EAutoFocusHSWorkflowTimelapse.eWorkflowTimelapseFirstTime, true);
			ShowEstimatedInterval(false);
		}

		/// <summary>
		/// Swallows every key that is neither a Unicode number nor Backspace, so a minus sign or
		/// decimal point cannot be typed. Char.IsNumber also accepts characters such as superscript
		/// digits; Convert.ToInt32 in the submit paths rejects those and falls back.
		/// </summary>
		private void OnNumericKeyPress(object sender, KeyPressEventArgs e)
		{
			if (!Char.IsNumber(e.KeyChar) && (e.KeyChar != (char)Keys.Back)) // Backspace is needed for deleting characters in textbox 
			{
				e.Handled = true;
			}
		}

		private void OnWFTimelapseIteratorSubmitted(object sender, EventArgs e)
		{
			SubmitWorkflowTimelapseIterator(true);
		}

		private void OnWFXYIteratorSubmitted(object sender, EventArgs e)
		{
			SubmitWorkflowXYIterator(true);
		}

        /// <summary>
        /// Sends the activate command for the box's new checked state.
        /// </summary>
        private void m_chboxFSEnable_Click(object sender, EventArgs e)
        {
            FocusStabilzerActivate(m_chboxFSActivate.Checked);
        }

        private void m_RadioFSActivateHold_Click(object sender, EventArgs e)
        {
            // Delete other Options
            SetCheckboxFSSetPointText();
            // Changing operation mode clears both the Z hold and the experiment offset and unticks
            // the set-position box, so the position must be set again in the new mode.
            FocusStabilzerActivateAndHoldZPos(false);
            FocusStabilizerUseInExperiment(false);
            m_chboxFSSetPosition.Checked = false;
        }

        /// <summary>
        /// Same reset as the Continuous radio. SetCheckboxFSSetPointText uses whichever radio is
        /// now checked to choose the caption.
        /// </summary>
        private void m_RadioFSUseInExperiment_Click(object sender, EventArgs e)
        {
            // Delete other Options
            SetCheckboxFSSetPointText();
            FocusStabilzerActivateAndHoldZPos(false);
            FocusStabilizerUseInExperiment(false);
            m_chboxFSSetPosition.Checked = false;
        }

        /// <summary>
        /// Ticking applies the chosen mode after clearing the other one: Continuous holds the
        /// current Z, and On demand stores an experiment offset. Unticking clears only the chosen
        /// mode.
        /// </summary>
        private void m_chboxFSSetPosition_Click(object sender, EventArgs e)
        {
            if (m_chboxFSSetPosition.Checked)
            {
                if (m_RadioFSActivateHold.Checked)
                {
                    FocusStabilizerUseInExperiment(false);
                    FocusStabilzerActivateAndHoldZPos(true);
                }
                else if (m_RadioFSUseInExperiment.Checked)
                {
                    FocusStabilzerActivateAndHoldZPos(false);
                    FocusStabilizerUseInExperiment(true);
                }
            }
            else 
            {
                if (m_RadioFSActivateHold.Checked)
                {
                    FocusStabilzerActivateAndHoldZPos(false);
                }
                else if (m_RadioFSUseInExperiment.Checked)
                {
                    FocusStabilizerUseInExperiment(false);
                }
            }
        }

        /// <summary>
        /// Works as a toggle. With an offset stored it deletes it; otherwise it asks the microscope
        /// for the current AFC offset, stores it and places the recall marker within its zone.
        /// Example: 23500 is zone 2 with marker value 3500. If the command fails, nothing is
        /// stored.
        /// </summary>
        private void m_btnFSStoreAFCPos_Click(object sender, EventArgs e)
        {
            if (m_dblFSStoredOffset > 0)
            {
                DeleteStoredAFCPosition(); // Delete stored AFC Value and Marker 
            }
            else
            {
                CommandsMicroscope_GetCurrentAFCOffset oCommand = new CommandsMicroscope_GetCurrentAFCOffset();

                bool bOK = oCommand.Do();

                if (bOK)
                {
                    m_dblFSStoredOffset = oCommand.GetResult();

                    // Set Position Marker
                    int nZone = GetFocusStabilizerZoneIdentifier(m_dblFSStoredOffset);
                    m_FSZPositionDisplayControl.PSDRecallValue = m_dblFSStoredOffset - (nZone * 10000);
					m_FSZPositionDisplayControl.ZoneForPSDRecallValue = nZone;
                }
            }

            UpdateStoreRecallButtons();
        }

        /// <summary>
        /// Works only when an offset is stored. It asks the microscope to hold that offset; a false
        /// result shows an error. A true result writes the offset to the server and moves the
        /// current marker, split into zone and remainder as Store does.
        /// </summary>
        private void m_btnFSRecallAFCPos_Click(object sender, EventArgs e)
        {
            if (m_dblFSStoredOffset > 0)
            {
                CommandsMicroscope_HoldAFCOffset oCommand = new CommandsMicroscope_HoldAFCOffset(m_dblFSStoredOffset);

                bool bOK = oCommand.Do();

                if (bOK)
                {
                    bool bResult = oCommand.GetResult();
                    if (!bResult)
                    {
                        RALVONOMessageBox.Show("Can't recall AFC Position!");
                    }
                    else
                    {	
                        // The server is updated here directly instead of waiting for the
                        // microscope to report the new offset.
                        HWServerConnection.ServerStateNode_Root.Instance.Microscope.AFC.CurrentOffset.Value = m_dblFSStoredOffset; // Write recalled value in Server

                        // Set Position Marker
                        int nZone = GetFocusStabilizerZoneIdentifier(m_dblFSStoredOffset);
                        m_FSZPositionDisplayControl.PSDCurrentValue      = m_dblFSStoredOffset - (nZone * 10000);
                        m_FSZPositionDisplayControl.ZoneIdentifier       = nZone;
                    }
                }

            }
        }

        /// <summary>
        /// Recall is possible only while an offset is stored. The store button caption switches
        /// between Store and Delete on the same &gt; 0 test.
        /// </summary>
        private void UpdateStoreRecallButtons()
        {
            if (m_dblFSStoredOffset > 0)
            {
                m_btnFSRecallAFCPos.Enabled = true;
            }
            else
            {
                m_btnFSRecallAFCPos.Enabled = false;
            }
            SetButtonFSStorePosText();
        }

        /// <summary>
        /// -2 marks both the stored offset and the recall marker as empty; callers then refresh the
        /// buttons.
        /// </summary>
        private void DeleteStoredAFCPosition()
        {
            m_dblFSStoredOffset = -2;
            m_FSZPositionDisplayControl.PSDRecallValue = m_dblFSStoredOffset;
        }

        /// <summary>
        /// The caption follows the selected operation mode. With neither radio checked it is left
        /// unchanged.
        /// </summary>
        private void SetCheckboxFSSetPointText()
        {
            if (m_RadioFSActivateHold.Checked)
            {
                this.m_chboxFSSetPosition.Text = "Hold current Position";
            }
            else if (m_RadioFSUseInExperiment.Checked)
            {
                this.m_chboxFSSetPosition.Text = "Set Experiment Position";
            }
        }

        private void SetButtonFSStorePosText()
        {
            if (m_dblFSStoredOffset > 0)
            {
                this.m_btnFSStoreAFCPos.Text = "Delete AFC Pos";
            }
            else
            {
                this.m_btnFSStoreAFCPos.Text = "Store AFC Pos";
            }
        }

        private void DeactivateFocusStabilizerUseInExperiment()
        {
            // Ensures that only one option is active at the same time
            // Auto Deactivates powered value set
            bool state = HWServerConnection.ServerStateNode_Root.Instance.Microscope.AFC.IsHoldCurrentZPos.Value;
            // Acts only when the server reports an active hold while the subsystem is the
            // experiment one. Clearing then sets the experiment offset to -2 and submits the
            // subsystem again.
            EAutoFocusSubsystem eSubsystem = (EAutoFocusSubsystem)HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.Subsystem.Value;
            if (state && (eSubsystem == EAutoFocusSubsystem.FocusStabilizerExperiment))
            {
                // Deactivate
                FocusStabilizerUseInExperiment(false); // Focus Stabilizer Exp Mode
            }
        }
        #endregion

		#region Service

		#region Create
		/// <summary>
		/// Creates the header: the subsystem label, combo and divider (visible only with AFC), the
		/// three-button toolbar, the top divider and the LED status display. It wraps the toolbar
		/// and subsystem combo in scan-dependent enablers. Locations set here are provisional;
		/// ResizeControls sets the final ones.
		/// </summary>
		protected	void CreateToolbar()
		{
			bool bCanDoMarkAndFind = (bool)HWServerConnection.ServerStateNode_Root.Instance.Stage.CanDoMarkAndFind.Get();

			// Setup Toolbar
			this.ToolBarButtonSetup = new ToolBarBtn();
			this.ToolBarButtonWorkflowT  = new ToolBarBtn();
			this.ToolBarButtonWorkflowXY  = new ToolBarBtn();

			m_ConfigToolbarTooltip = new System.Windows.Forms.ToolTip();

            m_lblAutoFocusSystem = new LMSLabel();
            this.m_lblAutoFocusSystem.Text = "Focus-System";
            this.m_lblAutoFocusSystem.Size = new System.Drawing.Size(70, 20);
			this.m_lblAutoFocusSystem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblAutoFocusSystem.Location = new System.Drawing.Point(8, 25);
            this.m_lblAutoFocusSystem.Visible = m_bIsFocusStabilizerSupported;

            this.m_cbAutoFocusSubsystem = new LMSComboBox();
            this.m_cbAutoFocusSubsystem.Size = new System.Drawing.Size(200, 20);
            this.m_cbAutoFocusSubsystem.Location = new System.Drawing.Point(m_lblAutoFocusSystem.Right, 25);
            this.m_cbAutoFocusSubsystem.SelectedIndexChanged += new System.EventHandler(this.m_cFocusSubsystem_SelectedIndexChanged);
            this.m_cbAutoFocusSubsystem.Visible = m_bIsFocusStabilizerSupported;

            m_PanelDivTopOptional = new RALVONOPanel();
            this.m_PanelDivTopOptional.Size = new Size(Width - 10, 1);
			this.m_PanelDivTopOptional.Visible = m_bIsFocusStabilizerSupported;
            this.m_PanelDivTopOptional.Location = new System.Drawing.Point(5, this.m_cbAutoFocusSubsystem.Bottom + 7);

            this.m_ConfigToolbar = new LMSToolBar();
            this.m_ConfigToolbar.ButtonSize = ToolBarBtnSize.Normal;
            this.m_ConfigToolbar.DarkShadow = true;
            this.m_ConfigToolbar.Name = "m_ConfigToolbar";
            // Buttons and Controls receive the same buttons in the same order. UpdateSubsystem
            // keeps both collections matched when it adds or removes the second config button.
            this.m_ConfigToolbar.Buttons.AddRange(new VelmeTro.SubControls.ToolBarBtn[] {
                                                                                                this.ToolBarButtonSetup,
                                                                                                this.ToolBarButtonWorkflowT,
                                                                                                this.ToolBarButtonWorkflowXY});
            this.m_ConfigToolbar.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                       this.ToolBarButtonSetup,
                                                                                       this.ToolBarButtonWorkflowT,
                                                                                       this.ToolBarButtonWorkflowXY});
            this.m_ConfigToolbar.Font = FontHelper.GetUnivers57Font(8f, System.Drawing.FontStyle.Bold);
            this.m_ConfigToolbar.Location = new System.Drawing.Point(8, 25);
            this.m_ConfigToolbar.Size = new System.Drawing.Size(180, 37);
            // Room for five buttons in one row; the toolbar holds three, or four with the second
            // config button.
            this.m_ConfigToolbar.Columns = 5;
            this.m_ConfigToolbar.Rows = 1;
            this.m_ConfigToolbar.ButtonClick += new System.EventHandler(this.m_ConfigToolbar_ButtonClick);
            // 
            // ToolBarButtonSetup
            // 
            this.ToolBarButtonSetup.Style = VelmeTro.SubControls.ToolBarBtnStyle.ToggleButton;

			this.ToolBarButtonSetup.Image               = ResObj.Instance.GetBitmap("ID_ICON_AUTOFOCUSHS_CONFIG");
            this.ToolBarButtonSetup.DisabledImage       = ResObj.Instance.GetBitmap("ID_ICON_AUTOFOCUSHS_CONFIG_DISABLED");

            this.ToolBarButtonSetup.DataString          = "setup";
            // Index is the id that a click passes to SelectSubPage; id 0 is resolved through
            // CalculateSubPageID.
            this.ToolBarButtonSetup.Index               = 0;
            this.ToolBarButtonSetup.Enabled             = true;
            this.m_ConfigToolbarTooltip.SetToolTip(this.ToolBarButtonSetup, "Configuration");

            // 
            // ToolBarButtonWorkflowT
            // 
            this.ToolBarButtonWorkflowT.Style = VelmeTro.SubControls.ToolBarBtnStyle.ToggleButton;

            this.ToolBarButtonWorkflowT.Image           = ResObj.Instance.GetBitmap("ID_ICON_AUTOFOCUSHS_WORKFLOW_T");
			this.ToolBarButtonWorkflowT.DisabledImage   = ResObj.Instance.GetBitmap("ID_ICON_AUTOFOCUSHS_WORKFLOW_T_DISABLED");

            this.ToolBarButtonWorkflowT.DataString      = "t";
            // Ids 1 and 2 are used by SelectSubPage directly as panel indices.
            this.ToolBarButtonWorkflowT.Index           = 1;
			this.ToolBarButtonWorkflowT.Enabled         = true;
            this.m_ConfigToolbarTooltip.SetToolTip(this.ToolBarButtonWorkflowT, "Workflow - Timelapse");
            // 
            // ToolBarButtonWorkflowXY
            // 
            this.ToolBarButtonWorkflowXY.Style = VelmeTro.SubControls.ToolBarBtnStyle.ToggleButton;

			this.ToolBarButtonWorkflowXY.Image          = ResObj.Instance.GetBitmap("ID_ICON_AUTOFOCUSHS_WORKFLOW_XY");
			this.ToolBarButtonWorkflowXY.DisabledImage  = ResObj.Instance.GetBitmap("ID_ICON_AUTOFOCUSHS_WORKFLOW_XY_DISABLED");

            this.ToolBarButtonWorkflowXY.DataString     = "xy";
            this.ToolBarButtonWorkflowXY.Index          = 2;
            this.ToolBarButtonWorkflowXY.Enabled        = true;
            this.m_ConfigToolbarTooltip.SetToolTip(this.ToolBarButtonWorkflowXY, "Workflow - Mark&Find");

			m_PanelDivTop = new RALVONOPanel();
			m_PanelDivTop.Size = new Size(Width-10, 1);

			// create
			m_ModuleLEDAFStatusDisplay = new ModuleFocusStabilizerStatusDisplay(1);
			m_ModuleLEDAFStatusDisplay.Size = new Size(100, 45);
            // Shown only with AFC and a subsystem other than plain Best Focus. SubmitNewSubsystem
            // sets this again on later changes.
            m_ModuleLEDAFStatusDisplay.Visible = m_bIsFocusStabilizerSupported && ((EAutoFocusSubsystem)HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.Subsystem.Value != EAutoFocusSubsystem.BestFocus);
			m_ModuleLEDAFStatusDisplay.BackColor = System.Drawing.Color.Transparent;

            m_ConfigToolbarTooltip.Active = true;
            this.Controls.Add(m_ModuleLEDAFStatusDisplay);
            this.Controls.Add(this.m_ConfigToolbar);
            this.Controls.Add(m_PanelDivTop);
            this.Controls.Add(m_PanelDivTopOptional);
            this.Controls.Add(m_cbAutoFocusSubsystem);
            this.Controls.Add(this.m_lblAutoFocusSystem);

			// Scan-dependent enablers for the two header controls.
			m_Headenabler1      = new ScanDependentEnabler(this.m_ConfigToolbar);
			m_Headenabler2      = new ScanDependentEnabler(this.m_cbAutoFocusSubsystem);
		}

		/// <summary>
		/// Builds the four panels in m_alPanels order, placing controls at fixed offsets chained
		/// from the previous control's Bottom. The tallest of the best-focus and two workflow
		/// panels is added to this control's Height, plus 57 with AFC: 285 + 57 = 342. All panels
		/// start hidden; SelectSubPage shows one.
		/// </summary>
		protected	void CreatePages ()
		{
            int nMaxHeight = 0;
			m_panBestFocusSettings = new RALVONOPanel();
			m_panBestFocusSettings.Size = new Size(240, 285);
			m_panBestFocusSettings.Visible = false;
            m_panBestFocusSettings.BackColor = Color.Transparent;

            m_LabelFocusDrive = new LMSLabel();
			m_LabelFocusDrive.Text = "Focusdrive";
			m_LabelFocusDrive.Size = new Size(80, 20);
			m_LabelFocusDrive.Location = new Point(10, 10);

			m_cbFocusdrive = new LMSComboBox();
            m_cbFocusdrive.Size = new System.Drawing.Size(170, 20);
			m_cbFocusdrive.Location = new Point(m_LabelFocusDrive.Right + 5, 10);
			m_cbFocusdrive.SelectedIndexChanged += new EventHandler(this.m_cbFocusdrive_SelectedIndexChanged);

			m_LabelType = new LMSLabel ();
			m_LabelType.Name = "m_LabelType";
			m_LabelType.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleAutoFocus_Mode");
			m_LabelType.Visible = true;
			m_LabelType.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_LabelType.Location = new Point (10, m_cbFocusdrive.Bottom + 8);
			m_LabelType.Size = new Size (80, 23);
			m_LabelType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelType.LMSContextMenu = null;

			m_ComboType = new LMSComboBox ();
			m_ComboType.Name = "m_ComboType";
			m_ComboType.ReadOnly = true;
			m_ComboType.Location = new Point (m_LabelType.Right+5, m_cbFocusdrive.Bottom + 8);
			m_ComboType.Size = new System.Drawing.Size(170, 25);
			m_ComboType.SelectedIndex = 0;
			m_ComboType.SelectedIndexChanged += new System.EventHandler(this.m_ComboType_SelectedIndexChanged);
			// Mode and channel combos are enabled once from CanDoAutoFocus. ResizeControls later
			// overrides the channel combo's enabled state from the mode.
			m_ComboType.Enabled = (bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.CanDoAutoFocus.Get();
			
			m_LabelChannel = new LMSLabel ();
			m_LabelChannel.Name = "m_LabelChannel";
			m_LabelChannel.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleAutoFocus_Channel");
			m_LabelChannel.Visible = true;
			m_LabelChannel.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_LabelChannel.Location = new Point (10, m_ComboType.Bottom + 8);
			m_LabelChannel.Size = new Size (80, 23);
			m_LabelChannel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelChannel.LMSContextMenu = null;

			m_ComboChannels = new LMSComboBox ();
			m_ComboChannels.Name = "m_ComboChannels";
			m_ComboChannels.ReadOnly = true;
			m_ComboChannels.Location = new Point (m_LabelChannel.Right + 5, m_ComboType.Bottom + 8);
            m_ComboChannels.Size = new System.Drawing.Size(170, 25);
			m_ComboChannels.SelectedIndex = 0;
			m_ComboChannels.SelectedIndexChanged += new System.EventHandler(this.m_ComboChannels_SelectedIndexChanged);
			m_ComboChannels.Enabled = (bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.CanDoAutoFocus.Get();

			// True for camera sources, which hide the sequence label and combo.
			bool bAnalysis = m_SystemType == EDataSource.eDataSourceCamera;

			m_LabelSequence = new LMSLabel ();
			m_LabelSequence.Name = "m_LabelSequence";
			m_LabelSequence.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleAutoFocus_Sequence");
			m_LabelSequence.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_LabelSequence.Location = new Point (10, m_ComboChannels.Bottom + 8);
			m_LabelSequence.Size = new Size (80, 23);
			m_LabelSequence.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelSequence.LMSContextMenu = null;
			m_LabelSequence.Visible = !bAnalysis;

			m_ComboSequence = new LMSComboBox ();
			m_ComboSequence.Name = "m_ComboSequence";
			m_ComboSequence.ReadOnly = true;
			m_ComboSequence.Location = new Point (m_LabelSequence.Right + 5, m_ComboChannels.Bottom + 8);
			m_ComboSequence.Size = new System.Drawing.Size(170, 25);
			m_ComboSequence.SelectedIndex = 0;
			m_ComboSequence.SelectedIndexChanged += new System.EventHandler(this.m_ComboSequence_SelectedIndexChanged);
			m_ComboSequence.Visible = !bAnalysis;
			m_ComboSequence.Enabled = (bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.CanDoAutoFocusSequence.Get();

			// Analyze Type

			m_LabelAnalyseType = new LMSLabel();
			m_LabelAnalyseType.Text = "Analyze Type:";
			m_LabelAnalyseType.Size = new Size(80, 23);
			m_LabelAnalyseType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelAnalyseType.Location = new Point(10, m_ComboSequence.Bottom+8);

			m_ComboAnalyzeType = new LMSComboBox ();
			m_ComboAnalyzeType.Name = "m_ComboAnalyzeType";
			m_ComboAnalyzeType.ReadOnly = true;
			m_ComboAnalyzeType.Size = new System.Drawing.Size(170, 25);
			m_ComboAnalyzeType.SelectedIndex = 0;

			// Aligned to the sequence label's right edge. All labels here are 80 wide, so the
			// combos share one column.
			m_ComboAnalyzeType.Location = new Point(m_LabelSequence.Right+5, m_ComboSequence.Bottom+8);
			m_ComboAnalyzeType.SelectedIndexChanged += new EventHandler(this.m_ComboAnalyzeType_SelectedIndexChanged);

			m_LabelCaptureRange = new LMSLabel();
			m_LabelCaptureRange.Text = "Capture Range (microns): ";
			m_LabelCaptureRange.Size = new Size(120, 20);
			m_LabelCaptureRange.Location = new Point(10, m_ComboAnalyzeType.Bottom + 12); ;

			m_TextBoxCaptureRange = new RALVONOTextBox ();
			m_TextBoxCaptureRange.Size = new Size(40 , 32);
			m_TextBoxCaptureRange.Location = new Point(222,m_LabelCaptureRange.Top);
			// The first text comes straight from the server; OnGlobalRangeSubmitted parses it
			// back.
			m_TextBoxCaptureRange.Text = HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.FocusRange.Get().ToString(); 
			m_TextBoxCaptureRange.TextAlign = HorizontalAlignment.Right;
			m_TextBoxCaptureRange.TextSubmitted += new EventHandler(OnGlobalRangeSubmitted);
			m_TextBoxCaptureRange.KeyPress += new KeyPressEventHandler(OnNumericKeyPress);

			// The precision controls are created here so they can be added to the best-focus
			// panel. SetPrecisionControlsLocations gives them their positions later.
			CreatePrecisionControls();

			m_panBestFocusSettings.Controls.Add(m_LabelFocusDrive);
			m_panBestFocusSettings.Controls.Add(m_cbFocusdrive);
			m_panBestFocusSettings.Controls.Add(m_LabelType);
			m_panBestFocusSettings.Controls.Add(m_ComboType);
			m_panBestFocusSettings.Controls.Add(m_LabelChannel);
			m_panBestFocusSettings.Controls.Add(m_ComboChannels);
			m_panBestFocusSettings.Controls.Add(m_LabelSequence);
			m_panBestFocusSettings.Controls.Add(m_ComboSequence);
			m_panBestFocusSettings.Controls.Add(m_LabelAnalyseType);
			m_panBestFocusSettings.Controls.Add(m_ComboAnalyzeType);
			m_panBestFocusSettings.Controls.Add(m_LabelCaptureRange);
			m_panBestFocusSettings.Controls.Add(m_TextBoxCaptureRange);
			// Tracks the tallest panel for the Height increase at the end.
			if(m_panBestFocusSettings.Height > nMaxHeight) nMaxHeight = m_panBestFocusSettings.Height;

			m_RangeLocalTooltip = new System.Windows.Forms.ToolTip();
			m_RangeGlobalTooltip = new System.Windows.Forms.ToolTip();

			
			m_panWFTimelapseSettings = new RALVONOPanel();
			m_panWFTimelapseSettings.Size = new Size(240, 225);
			m_panWFTimelapseSettings.Visible = false;
            m_panWFTimelapseSettings.BackColor = Color.Transparent;

			RALVONOFrameLabel FrameLabelTime = new RALVONOFrameLabel ();
			FrameLabelTime.Size = new System.Drawing.Size(220, 175);
			FrameLabelTime.Text = "Execution of Focus in Timelapse";
			FrameLabelTime.Location = new System.Drawing.Point (10, 5);
			FrameLabelTime.Anchor = AnchorStyles.Left | AnchorStyles.Right;

			rbtn22 = new LMSRadioButton ();
			rbtn22.Text = "First cycle only";
			rbtn22.Location = new System.Drawing.Point (FrameLabelTime.Left+10, FrameLabelTime.Top+30);
			rbtn22.Checked = false;
			rbtn22.Size = new System.Drawing.Size(150, 20);
			rbtn22.Click += new System.EventHandler(this.OnSubPage2_rbtn22_Click);

			rbtn23 = new LMSRadioButton ();
			rbtn23.Text = "Every cycle";
			rbtn23.Location = new System.Drawing.Point (FrameLabelTime.Left+10, rbtn22.Top+(35));
			rbtn23.Checked = false;
			rbtn23.Size = new System.Drawing.Size(150, 20);
			rbtn23.Click += new System.EventHandler(this.OnSubPage2_rbtn23_Click);

			rbtn24 = new LMSRadioButton ();
			rbtn24.Text = "Every";
			rbtn24.Location = new System.Drawing.Point (FrameLabelTime.Left+10, rbtn23.Top+(35));
			rbtn24.Checked = false;
			rbtn24.Size = new System.Drawing.Size(95, 20);
			rbtn24.Click += new System.EventHandler(this.OnSubPage2_rbtn24_Click);

			m_txtBoxTimes                = new RALVONOTextBox();
			m_txtBoxTimes.Size           = new Size(60, 20);
			m_txtBoxTimes.Location       = new Point(rbtn24.Right+5, rbtn23.Top+(35));
			// Shown until UpdateWorkflowTimelapseSettings writes the server's iterator.
			m_txtBoxTimes.Text           = "2";
			m_txtBoxTimes.TextAlign      = HorizontalAlignment.Right;
			m_txtBoxTimes.Enabled        = false;
			m_txtBoxTimes.TextSubmitted += new EventHandler(OnWFTimelapseIteratorSubmitted);
			m_txtBoxTimes.KeyPress += new KeyPressEventHandler(OnNumericKeyPress);

			m_labelEstimatedInterval            = new LMSLabel();
			m_labelEstimatedInterval.Size       = new Size(220, 28);
			m_labelEstimatedInterval.Location   = new Point(FrameLabelTime.Left + 10, rbtn24.Top + 35);
			m_labelEstimatedInterval.TextAlign  = System.Drawing.ContentAlignment.MiddleLeft;

			LMSLabel LabelUnit = new LMSLabel ();
			LabelUnit.Text = "th cycle";
			LabelUnit.Size = new System.Drawing.Size(60, 20);
			LabelUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			LabelUnit.Location = new System.Drawing.Point (m_txtBoxTimes.Right + 10, rbtn23.Top+(35));

			
			// The inner controls are added before the frame label, which puts them above it in
			// z-order, so the frame does not cover them.
			m_panWFTimelapseSettings.Controls.Add(m_labelEstimatedInterval);
			m_panWFTimelapseSettings.Controls.Add(LabelUnit);
			m_panWFTimelapseSettings.Controls.Add(m_txtBoxTimes);
			m_panWFTimelapseSettings.Controls.Add(rbtn24);
			m_panWFTimelapseSettings.Controls.Add(rbtn23);
			m_panWFTimelapseSettings.Controls.Add(rbtn22);
			m_panWFTimelapseSettings.Controls.Add(FrameLabelTime);

			if(m_panWFTimelapseSettings.Height > nMaxHeight) nMaxHeight = m_panWFTimelapseSettings.Height;
			
			m_panWFXYSettings = new RALVONOPanel();
			m_panWFXYSettings.Size = new Size(240, 225);
			m_panWFXYSettings.Visible = false;
            m_panWFXYSettings.BackColor = Color.Transparent;

			RALVONOFrameLabel FrameLabelXY = new RALVONOFrameLabel ();
			FrameLabelXY.Size = new System.Drawing.Size(220, 175);
			FrameLabelXY.Text = "Execution of Focus in Mark&Find";
			FrameLabelXY.Location = new System.Drawing.Point (10, 5);
			FrameLabelXY.Anchor = AnchorStyles.Left | AnchorStyles.Right;

			rbtn42 = new LMSRadioButton ();
			rbtn42.Text = "First position only";
			rbtn42.Location = new System.Drawing.Point (FrameLabelXY.Left+10, FrameLabelXY.Top+30);
			rbtn42.Checked = false;
			rbtn42.Size = new System.Drawing.Size(170, 20);
			rbtn42.Click += new System.EventHandler(this.OnSubPage4_rbtn42_Click);

			rbtn43 = new LMSRadioButton ();
			rbtn43.Text = "Every position";
			rbtn43.Location = new System.Drawing.Point (FrameLabelXY.Left+10, rbtn42.Top+(35));
			rbtn43.Checked = false;
			rbtn43.Size = new System.Drawing.Size(150, 20);
			rbtn43.Click += new System.EventHandler(this.OnSubPage4_rbtn43_Click);

			rbtn44 = new LMSRadioButton ();
			rbtn44.Text = "Every";
			rbtn44.Location = new System.Drawing.Point (FrameLabelXY.Left+10, rbtn43.Top+(35));
			rbtn44.Checked = false;
			rbtn44.Size = new System.Drawing.Size(95, 20);
			rbtn44.Click += new System.EventHandler(this.OnSubPage4_rbtn44_Click);

			m_txtBoxPositions                = new RALVONOTextBox();
			m_txtBoxPositions.Size           = new Size(60, 20);
			m_txtBoxPositions.Location       = new Point(rbtn44.Right+5, rbtn43.Top+(35));
			m_txtBoxPositions.Text           = "2";
			m_txtBoxPositions.TextAlign      = HorizontalAlignment.Right;
			m_txtBoxPositions.Enabled        = false;
			m_txtBoxPositions.TextSubmitted += new EventHandler(OnWFXYIteratorSubmitted);
			m_txtBoxPositions.KeyPress += new KeyPressEventHandler(OnNumericKeyPress);

			LMSLabel LabelXYUnit = new LMSLabel ();
			LabelXYUnit.Text = "th position";
			LabelXYUnit.Size = new System.Drawing.Size(60, 20);
			LabelXYUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			LabelXYUnit.Location = new System.Drawing.Point (m_txtBoxPositions.Right + 10, rbtn43.Top+(35));
			
			m_panWFXYSettings.Controls.Add(LabelXYUnit);
			m_panWFXYSettings.Controls.Add(m_txtBoxPositions);
			m_panWFXYSettings.Controls.Add(rbtn44);
			m_panWFXYSettings.Controls.Add(rbtn43);
			m_panWFXYSettings.Controls.Add(rbtn42);
			m_panWFXYSettings.Controls.Add(FrameLabelXY);

			if(m_panWFXYSettings.Height > nMaxHeight) nMaxHeight = m_panWFXYSettings.Height;

            // Read only here. A locked mirror disables the AFC On/Off box when it is created.
            bool bIsMirrorLocked = HWServerConnection.ServerStateNode_Root.Instance.Microscope.AFC.IsMirrorLocked.Value;
            m_panFocusStabilizerSettings = new RALVONOPanel();
            m_panFocusStabilizerSettings.Size = new Size(240, 315);
            m_panFocusStabilizerSettings.Visible = false; // must be false at first startup
            m_panFocusStabilizerSettings.BackColor = Color.Transparent;
            m_panFocusStabilizerSettings.Name = "m_panFocusStabilizerSettings";

            this.m_chboxFSActivate = new VelmeTro.GUI.LMSCheckBox();
            this.m_chboxFSActivate.Text = "AFC On/Off";
            this.m_chboxFSActivate.Size = new System.Drawing.Size(175, 20);
            this.m_chboxFSActivate.Location = new System.Drawing.Point(10, 35);
            this.m_chboxFSActivate.Click += new System.EventHandler(this.m_chboxFSEnable_Click);
            this.m_chboxFSActivate.Enabled = !bIsMirrorLocked;

            this.m_RadioFSActivateHold = new VelmeTro.GUI.LMSRadioButton();
            this.m_RadioFSActivateHold.Text = "Continuous Mode";
            this.m_RadioFSActivateHold.Size = new System.Drawing.Size(160, 20);
            // These locations are relative to the operation-mode frame, which the two radios are
            // added to.
            this.m_RadioFSActivateHold.Location = new System.Drawing.Point(10, 25);
            this.m_RadioFSActivateHold.Click += new System.EventHandler(this.m_RadioFSActivateHold_Click);

            this.m_RadioFSUseInExperiment = new VelmeTro.GUI.LMSRadioButton();
            this.m_RadioFSUseInExperiment.Text = "On demand Mode";
            this.m_RadioFSUseInExperiment.Size = new System.Drawing.Size(160, 20);
            this.m_RadioFSUseInExperiment.Location = new System.Drawing.Point(10, this.m_RadioFSActivateHold.Bottom + 5);
            this.m_RadioFSUseInExperiment.Click += new System.EventHandler(this.m_RadioFSUseInExperiment_Click);

            this.m_FrameLabelOperationMode = new VelmeTro.GUI.RALVONOFrameLabel();
            this.m_FrameLabelOperationMode.Font = new System.Drawing.Font("UniversCond", 8F);
            this.m_FrameLabelOperationMode.LMSContextMenu = null;
            this.m_FrameLabelOperationMode.Location = new System.Drawing.Point(10, this.m_chboxFSActivate.Bottom + 10);
            this.m_FrameLabelOperationMode.Name = "m_FrameLabelOperationMode";
            this.m_FrameLabelOperationMode.Size = new System.Drawing.Size(175, 85);
            this.m_FrameLabelOperationMode.Text = "Operation Mode";
            this.m_FrameLabelOperationMode.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                                this.m_RadioFSActivateHold,
                                                                                                this.m_RadioFSUseInExperiment});

            this.m_chboxFSSetPosition = new VelmeTro.GUI.LMSCheckBox();
            this.m_chboxFSSetPosition.Text = "Hold current Position";
            this.m_chboxFSSetPosition.Size = new System.Drawing.Size(160, 20);
            this.m_chboxFSSetPosition.Location = new System.Drawing.Point(10, this.m_FrameLabelOperationMode.Bottom + 20);
            this.m_chboxFSSetPosition.Click += new System.EventHandler(this.m_chboxFSSetPosition_Click);

            this.m_btnFSStoreAFCPos = new VelmeTro.GUI.LMSButton();
            this.m_btnFSStoreAFCPos.Text = "Store AFC Pos";
            this.m_btnFSStoreAFCPos.Size = new System.Drawing.Size(100, 20);
            this.m_btnFSStoreAFCPos.Location = new System.Drawing.Point(10, this.m_chboxFSSetPosition.Bottom + 20);
            this.m_btnFSStoreAFCPos.Click += new System.EventHandler(this.m_btnFSStoreAFCPos_Click);

            this.m_btnFSRecallAFCPos = new VelmeTro.GUI.LMSButton();
            this.m_btnFSRecallAFCPos.Text = "Recall AFC Pos";
            this.m_btnFSRecallAFCPos.Size = new System.Drawing.Size(100, 20);
            this.m_btnFSRecallAFCPos.Location = new System.Drawing.Point(this.m_btnFSStoreAFCPos.Right + 10, this.m_chboxFSSetPosition.Bottom + 20);
            this.m_btnFSRecallAFCPos.Click += new System.EventHandler(this.m_btnFSRecallAFCPos_Click);

            this.m_lblObjective = new VelmeTro.GUI.LMSLabel();
            this.m_lblObjective.Text = "Objective:";
            this.m_lblObjective.Size = new System.Drawing.Size(85, 20);
            this.m_lblObjective.Location = new System.Drawing.Point(m_RadioFSActivateHold.Right + 22, 10);

            this.m_FSZPositionDisplayControl = new FocusStabilizerZPositionDisplayControl();
            this.m_FSZPositionDisplayControl.Size = new System.Drawing.Size(80, 140);
            this.m_FSZPositionDisplayControl.Location = new System.Drawing.Point(m_RadioFSActivateHold.Right + 25, m_lblObjective.Bottom + 5);
            this.m_FSZPositionDisplayControl.BackColor = System.Drawing.Color.WhiteSmoke;
            this.m_FSZPositionDisplayControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_FSZPositionDisplayControl.Enabled = false;

            this.m_lblObjective2 = new VelmeTro.GUI.LMSLabel();
            // Filled by UpdateObjectiveData with either a blank or a no-support note.
            this.m_lblObjective2.Text = "";
            this.m_lblObjective2.Size = new System.Drawing.Size(85, 20);
            this.m_lblObjective2.Location = new System.Drawing.Point(m_RadioFSActivateHold.Right + 22, m_FSZPositionDisplayControl.Bottom + 5);
            
            this.m_panFocusStabilizerSettings.Controls.Add(this.m_FSZPositionDisplayControl);
            this.m_panFocusStabilizerSettings.Controls.Add(this.m_chboxFSActivate);
            this.m_panFocusStabilizerSettings.Controls.Add(this.m_lblObjective);
            this.m_panFocusStabilizerSettings.Controls.Add(this.m_lblObjective2);
            this.m_panFocusStabilizerSettings.Controls.Add(this.m_chboxFSSetPosition);
            this.m_panFocusStabilizerSettings.Controls.Add(this.m_btnFSStoreAFCPos);
            this.m_panFocusStabilizerSettings.Controls.Add(this.m_btnFSRecallAFCPos);
            this.m_panFocusStabilizerSettings.Controls.Add(this.m_FrameLabelOperationMode);
            this.m_FrameLabelOperationMode.ResumeLayout(false);

            // This order fixes panel ids 0 to 3, which SelectSubPage, EnableSubPage, UpdateSubPage
            // and CalculateSubPageID all rely on.
            m_alPanels.Add(m_panBestFocusSettings);
            m_alPanels.Add(m_panWFTimelapseSettings);
            m_alPanels.Add(m_panWFXYSettings);
            m_alPanels.Add(m_panFocusStabilizerSettings);

			this.Controls.Add(m_panBestFocusSettings);
			this.Controls.Add(m_panWFTimelapseSettings);
			this.Controls.Add(m_panWFXYSettings);
            this.Controls.Add(m_panFocusStabilizerSettings);

			m_enablerSubPage0 = new ScanDependentEnabler(this.m_panBestFocusSettings);
			m_enablerSubPage1 = new ScanDependentEnabler(this.m_panWFTimelapseSettings);
			m_enablerSubPage2 = new ScanDependentEnabler(this.m_panWFXYSettings);
            m_enablerSubPage3 = new ScanDependentEnabler(this.m_panFocusStabilizerSettings);
            m_enablerSubPage3.Continuous = false; // Wird öfters gezeichnet

            if (m_bIsFocusStabilizerSupported)
            {
                // 57 leaves room for the subsystem row and its divider above the toolbar.
                Height += nMaxHeight + 57;
            }
            else
            {
                Height += nMaxHeight;
            }
		}

        /// <summary>
        /// Id 3 is the value that CalculateSubPageID maps to best focus in AFC + Best Focus. The
        /// button is only created here; UpdateSubsystem inserts it at toolbar position 1.
        /// </summary>
        protected void CreateSecondConfigToolbarButton()
        {
            this.ToolBarButtonSetup2 = new ToolBarBtn();
            this.ToolBarButtonSetup2.Style = VelmeTro.SubControls.ToolBarBtnStyle.ToggleButton;

            this.ToolBarButtonSetup2.Image = ResObj.Instance.GetBitmap("ID_ICON_AUTOFOCUSHS_CONFIG");
            this.ToolBarButtonSetup2.DisabledImage = ResObj.Instance.GetBitmap("ID_ICON_AUTOFOCUSHS_CONFIG_DISABLED");

            this.ToolBarButtonSetup2.DataString = "setup2";
            this.ToolBarButtonSetup2.Index = 3;
            this.ToolBarButtonSetup2.Enabled = true;
        }

		/// <summary>
		/// The two radios carry their UseFixSliceCount value in Tag (false for the speed/accuracy
		/// trackbar, true for a fixed step count), so exactly one starts checked. The trackbar's
		/// range and value come from the server's PrecisionMin, PrecisionMax and Precision entries.
		/// </summary>
		protected	void CreatePrecisionControls()
		{
			m_FrameLabelPrecision = new RALVONOFrameLabel ();
			m_FrameLabelPrecision.Size = new System.Drawing.Size(220, 85);
			m_FrameLabelPrecision.Text = "Precision";
			m_FrameLabelPrecision.Anchor = AnchorStyles.Left | AnchorStyles.Right;

			m_RadioPrecision1 = new LMSRadioButton ();
			m_RadioPrecision1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
			m_RadioPrecision1.Size = new System.Drawing.Size(24, 23);
			m_RadioPrecision1.Text = "";
			m_RadioPrecision1.Click += new System.EventHandler(this.RadioButton_Click);
			m_RadioPrecision1.Tag = false;
			m_RadioPrecision1.Checked = (HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.UseFixSliceCount.Value == ((bool)m_RadioPrecision1.Tag));

			m_LabelPrecisionSpeed = new LMSLabel ();
			m_LabelPrecisionSpeed.Text = "Speed";
			m_LabelPrecisionSpeed.Size = new System.Drawing.Size(45, 20);

			m_LabelPrecisionAccuracy = new LMSLabel ();
			m_LabelPrecisionAccuracy.Text = "Accuracy";
			m_LabelPrecisionAccuracy.Size = new System.Drawing.Size(55, 20);

			m_TrackBarPrecision = new RALVONOTrackBar ();
			m_TrackBarPrecision.Size = new System.Drawing.Size(120, 12);
			m_TrackBarPrecision.AutoSize = false;
			m_TrackBarPrecision.Minimum = (int)HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.PrecisionMin.Get();
			m_TrackBarPrecision.Maximum = (int)HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.PrecisionMax.Get();
			m_TrackBarPrecision.Value = (int)HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.Precision.Get();
			m_TrackBarPrecision.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
			m_TrackBarPrecision.ValueChanged += new System.EventHandler(TrackBarPrecision_ValueChanged);

			m_RadioPrecision2 = new LMSRadioButton ();
			m_RadioPrecision2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
			m_RadioPrecision2.Size = new System.Drawing.Size(24, 23);
			m_RadioPrecision2.Text = "";
			m_RadioPrecision2.Click += new System.EventHandler(this.RadioButton_Click);
			m_RadioPrecision2.Tag = true;
			m_RadioPrecision2.Checked = (HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.UseFixSliceCount.Value == ((bool)m_RadioPrecision2.Tag));

			m_LabelNumberOfSteps = new LMSLabel ();
			m_LabelNumberOfSteps.Text = "No. of Steps:";
			m_LabelNumberOfSteps.Size = new System.Drawing.Size(75, 20);

			m_TextBoxNumberOfSteps = new RALVONOTextBox();
			m_TextBoxNumberOfSteps.Size = new Size(40 , 32);
			m_TextBoxNumberOfSteps.Text = HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.FixSliceCount.Value.ToString(); 
			m_TextBoxNumberOfSteps.TextAlign = HorizontalAlignment.Right;
			m_TextBoxNumberOfSteps.TextSubmitted += new EventHandler(OnFixSliceCountSubmitted);
			m_TextBoxNumberOfSteps.KeyPress += new KeyPressEventHandler(OnNumericKeyPress);
			m_TextBoxNumberOfSteps.Visible = HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.UseFixSliceCount.Value;
			
			m_panBestFocusSettings.Controls.Add(m_RadioPrecision1);
			m_panBestFocusSettings.Controls.Add(m_RadioPrecision2);
			m_panBestFocusSettings.Controls.Add(m_LabelPrecisionSpeed);
			m_panBestFocusSettings.Controls.Add(m_LabelPrecisionAccuracy);
			m_panBestFocusSettings.Controls.Add(m_TrackBarPrecision);
			m_panBestFocusSettings.Controls.Add(m_TextBoxCaptureRange);
			m_panBestFocusSettings.Controls.Add(m_LabelNumberOfSteps);
			m_panBestFocusSettings.Controls.Add(m_TextBoxNumberOfSteps);
			m_panBestFocusSettings.Controls.Add(m_FrameLabelPrecision);
			// Brought to the front so the frame label, added last, does not draw over it.
			m_TrackBarPrecision.BringToFront();
		}
		#endregion

		#region Set Location

		/// <summary>
		/// Only the frame follows the capture-range box. The radios, labels, trackbar and step box
		/// use absolute coordinates, so moving controls above them means changing these numbers as
		/// well.
		/// </summary>
		private	void SetPrecisionControlsLocations()
		{
            m_FrameLabelPrecision.Location    = new Point(10, m_TextBoxCaptureRange.Bottom + 8);
			m_RadioPrecision1.Location        = new Point(18, 221);
			m_RadioPrecision2.Location        = new Point(18, 249);
			m_LabelPrecisionSpeed.Location    = new Point(62, 227);
			m_TrackBarPrecision.Location      = new Point(97, 223);
			m_LabelPrecisionAccuracy.Location = new Point(218, 227);
			m_LabelNumberOfSteps.Location     = new Point(62, 254);
			m_TextBoxNumberOfSteps.Location   = new Point(223,254);
		}
		#endregion

		#region Disable or Enable

		#region EnableAllSubControls
		/// <summary>
		/// Enables the toolbar and the three main panels directly, then lets each scan-dependent
		/// enabler apply its own rule to its control.
		/// </summary>
		private void EnableAllSubControls(bool p)
		{
			m_ConfigToolbar.Enabled = true;
			m_panBestFocusSettings.Enabled = true;
			m_panWFTimelapseSettings.Enabled =  true;
			m_panWFXYSettings.Enabled = true;

			m_Headenabler1.Enable(m_ConfigToolbar);
			m_Headenabler2.Enable(m_cbAutoFocusSubsystem);
			m_enablerSubPage0.Enable(m_panBestFocusSettings);
			m_enablerSubPage1.Enable(m_panWFTimelapseSettings);
			m_enablerSubPage2.Enable(m_panWFXYSettings);
            m_enablerSubPage3.Enable(m_panFocusStabilizerSettings);
		}
		#endregion

		/// <summary>
		/// Switches the focus-drive, capture-range and speed/trackbar controls together; the
		/// accuracy label and the step controls are not included.
		/// </summary>
		private	void EnableAFSettingsControls(bool bState)
		{
			m_LabelFocusDrive.Enabled      = bState;
			m_cbFocusdrive.Enabled         = bState;
			m_LabelCaptureRange.Enabled    = bState;
			m_LabelPrecisionSpeed.Enabled  = bState;
			m_TrackBarPrecision.Enabled    = bState;
			m_TextBoxCaptureRange.Enabled  = bState;
		}

		/// <summary>
		/// Panels sit 5 pixels below the header bottom that ResizeControls last computed.
		/// </summary>
		private	Point	GetSubPageLocation()
		{
			return new Point (5, _ypos + 5);
		}

		#endregion

		#region Select
		/// <summary>
		/// Optionally checks only the toolbar button whose Index equals id, hides the previous
		/// panel (or all panels on first use), resolves id to a panel index and shows that panel.
		/// An id that resolves outside 0 to 3 leaves no panel visible and keeps
		/// m_nSelectedSubPageID as it was.
		/// </summary>
		private void SelectSubPage(int id, bool bCheckToolbarButton)
		{
			// Set the Database int value, must be same like the pos of the subpage on screen (0,1,2)
			// for BestFocus and for both W->TL and WF->XY
			int nSelectedIndex = id;

			if (bCheckToolbarButton)
			{
				foreach (ToolBarBtn btn in m_ConfigToolbar.Buttons)
				{
					if (btn.Index != id)
					{
						btn.CheckState = false;
					}
					else
					{
						btn.CheckState = true;
					}
				}
			}

			// Once one panel has been shown, only that panel can be visible, so hiding it is
			// enough.
			if (m_nSelectedSubPageID != -1)
			{
				RALVONOPanel panel = (RALVONOPanel)m_alPanels[m_nSelectedSubPageID];
				panel.Visible = false;
			}
			else
			{
				foreach (RALVONOPanel panel in m_alPanels)
				{
					panel.Visible = false;
				}
			}

			// Workflow T and Workflow XY use the same GUI (page 1) but need 
			// different indices in ServerDatabase Tree
			// So check if id is <> 0. Take care that Timelapse is id 1 and MarkFind id 2
			// TL = 2 and MF = 4 is only used when Focus Stabilizer is active.

			if (id == 0 || id > 2) nSelectedIndex = CalculateSubPageID(id);

			// Ids 1 and 2 reach here unchanged. Id 0 and ids above 2 have been resolved by the
			// subsystem.
			if (nSelectedIndex >= 0 && nSelectedIndex < m_alPanels.Count)
			{
				RALVONOPanel panel = (RALVONOPanel)m_alPanels[nSelectedIndex];
				panel.Visible  = true;
				panel.Location = GetSubPageLocation();
				m_nSelectedSubPageID = nSelectedIndex;
			}
		}

        /// <summary>
        /// Maps a toolbar id to a panel by subsystem. Best focus gives 0, and the two
        /// stabilizer-only subsystems give 3, whatever the id. AFC + Best Focus gives 3 for id 0
        /// and 0 for any other id, such as the second config button's 3. Any subsystem value not
        /// listed gives 0.
        /// </summary>
        private int CalculateSubPageID(int nSelectedIndex)
        {
            EAutoFocusSubsystem eSubsystem = (EAutoFocusSubsystem)HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.Subsystem.Value;
            int nSubPageID = 0;

            switch (eSubsystem)
            {
                case EAutoFocusSubsystem.BestFocus:
                    nSubPageID = 0; // Best Focus
                    break;

                case EAutoFocusSubsystem.FocusStabilizerContinuous:
                    nSubPageID = 3; // selected Index must 3. For Sub Page 3 --> FocusStabilizer
                    break;

                case EAutoFocusSubsystem.FocusStabilizerExperiment:
                    nSubPageID = 3; // selected Index must 3. For Sub Page 3 --> FocusStabilizer
                    break;

                case EAutoFocusSubsystem.FocusStabilizerWithBestFocus:
                    if (nSelectedIndex == 0) 
                    {
                        nSubPageID = 3; // hold; set to 3.
                    }
                    else 
                    {
                        nSubPageID = 0; // BestFocus
                    }
                    break;
            }

            return nSubPageID; 
        }

		/// <summary>
		/// Resolves the id the same way SelectSubPage does, then applies bState to that panel only
		/// while the scan state is idle; otherwise the panel keeps its state.
		/// </summary>
		private void EnableSubPage(int id, bool bState)
		{
			int nSelectedIndex = id;

			// (See SelectSubpage)
			if (id == 0 || id > 2) nSelectedIndex = CalculateSubPageID(id);

			if (nSelectedIndex >= 0 && nSelectedIndex < m_alPanels.Count)
			{
				// with a running experiment, the GUI must not be disabled
				EScanState scanState = (EScanState)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState.Get();
				bool bRunning = scanState == EScanState.eScanIdle;

				if (bRunning)
				{
					RALVONOPanel panel = (RALVONOPanel)m_alPanels[nSelectedIndex];

					panel.Enabled = bState;
				}
			}
		}

		/// <summary>
		/// Refreshes the panel with the given panel index (not a toolbar id). Panel 0 refreshes the
		/// best-focus controls only for subsystems that include best focus, plus the stabilizer
		/// readings when AFC is part of the subsystem. Panel 3 refreshes only the stabilizer
		/// readings. Panels 1 and 2 reload their workflow choices.
		/// </summary>
		private	void UpdateSubPage(int id)
		{
            EAutoFocusSubsystem eSubsystem = (EAutoFocusSubsystem)HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.Subsystem.Value;

            // Runs before the switch so the LED colors update whichever panel is shown.
            UpdateFocusStabilizerStatus();

			switch (id)
			{ 

                case 0: // Best Focus
                    if ((eSubsystem == EAutoFocusSubsystem.BestFocus) || (eSubsystem == EAutoFocusSubsystem.FocusStabilizerWithBestFocus))
                    {
                        UpdateComboBoxZPositionMode();
                        UpdatePrecisionBar();

                        UpdateFocusStabilizerStatus();

                        // The AFC + Best Focus subsystem shows stabilizer data beside best focus,
                        // so the stabilizer readings are refreshed here as well.
                        if (m_bIsFocusStabilizerSupported && (eSubsystem != EAutoFocusSubsystem.BestFocus))
                        {
                            UpdateObjectiveData();
                            UpdateFocusStabilizerStatus();
                            UpdateFocusStabilizerCurrentOffset();
                            UpdateFocusStabilizerSetPointOffset();
                            UpdateFocusStabilizerExperimentPSDValue();
                            UpdateFocusStabilizerActivateState();
                            UpdateFocusStabilizerStagePositionsDependencies();
                        }
                    }
                    break;

                case 1: // Workflow Time
                    UpdateWorkflowTimelapseSettings();
                    break;

                case 2: // Workflow Redo
                    UpdateWorkflowXYSettings();
                    break;

                case 3: // Focus Stabilizer Active
                    if (m_bIsFocusStabilizerSupported && (eSubsystem != EAutoFocusSubsystem.BestFocus))
                    {
                        UpdateObjectiveData();
                        UpdateFocusStabilizerStatus();
                        UpdateFocusStabilizerCurrentOffset();
                        UpdateFocusStabilizerSetPointOffset();
                        UpdateFocusStabilizerExperimentPSDValue();
                        UpdateFocusStabilizerActivateState();
                        UpdateFocusStabilizerStagePositionsDependencies();
                    }
                    break;
			}
		}

        /// <summary>
        /// True only when the mirror is active and LED 1 reports ServoActive or ServoOptimized.
        /// </summary>
        private bool IsFSHoldAvailable()
        {
            bool bValue = HWServerConnection.ServerStateNode_Root.Instance.Microscope.AFC.IsMirrorActive.Value;

            if (bValue) // The hold mode works only if the servo is active
            {
                // if in ServoActive or Pre-Active then sel.index = 0 
                if (HWServerConnection.ServerStateNode_Root.Instance.Microscope.AFC.StatusLED1.Value == (int)EAFCLEDStatus.ServoActive ||
                    HWServerConnection.ServerStateNode_Root.Instance.Microscope.AFC.StatusLED1.Value == (int)EAFCLEDStatus.ServoOptimized)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Switches the mode radios, set-position box and store button together. In AFC + Best
        /// Focus the Continuous radio stays disabled whatever bState is. Recall follows the stored
        /// offset when enabling and is disabled when disabling.
        /// </summary>
        private void EnableControlsGroupFSMode(bool bState)
        {
            EAutoFocusSubsystem eSubsystem = (EAutoFocusSubsystem)HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.Subsystem.Value;

            // Disable "Continuous" if in AFA+AFC
            if (eSubsystem == EAutoFocusSubsystem.FocusStabilizerWithBestFocus)
            {
                m_RadioFSActivateHold.Enabled = false;
            }
            else
            {
                m_RadioFSActivateHold.Enabled = bState;
            }
           
            m_RadioFSUseInExperiment.Enabled = bState;
            m_chboxFSSetPosition.Enabled     = bState;
            m_btnFSStoreAFCPos.Enabled       = bState;
            if (bState) UpdateStoreRecallButtons(); // only depends on m_dblstoreoffset
            else m_btnFSRecallAFCPos.Enabled = false; 
        }

        /// <summary>
        /// Enables workflow buttons by toolbar position. In AFC + Best Focus the second config
        /// button takes position 1, so timelapse and Mark&amp;Find move to positions 2 and 3;
        /// otherwise they are at 1 and 2. Timelapse needs a lowercase 't' in the scan mode name;
        /// Mark&amp;Find needs either Mark&amp;Find GUI state. Both also need an autofocus mode
        /// other than 0 and a subsystem other than the experiment one.
        /// </summary>
        protected void UpdateSubpageSelection()
        {
            EAutoFocusSubsystem eSubsystem = (EAutoFocusSubsystem)HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.Subsystem.Value;
            bool bMarkAndFindActive = m_GUISubject.BioMappingState.Value;
            bool bMarkAndFindStatus = m_GUISubject.MarkAndFindState.Value;
            int nTimelapseSubpageID = 1;
            int nSpecimenSubpageID = 2;
            int nConfigHeaders = 1; // 1 (BestFocus) or 2 (AFC + BestFocus)
            string sMode = (string)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ActiveScanMode.Get();

			// With AFC and the combined subsystem, the workflow buttons have shifted one position
			// to the right.
			if(m_bIsFocusStabilizerSupported && eSubsystem == EAutoFocusSubsystem.FocusStabilizerWithBestFocus)
            {
                nTimelapseSubpageID = 2;
                nSpecimenSubpageID = 3;
            }
            else
            {
                nTimelapseSubpageID = 1;
                nSpecimenSubpageID = 2;
            }

            // Case2: 2-Source-Setting ConfigHeaders 
            if (eSubsystem == EAutoFocusSubsystem.FocusStabilizerWithBestFocus)
            {
                // Enable best focus settings
                m_ConfigToolbar.Buttons[nConfigHeaders].Enabled = true;
            }
            else 
            {
                // Disable best focus settings
                m_ConfigToolbar.Buttons[nConfigHeaders].Enabled = false;
            }

            // Case1: AFC CONFIG Settings
            bool bCheckZPosMode = (HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.CurrentAutoFocusMode.Value == 0); // Channel settings not available

            // Guards the index because the toolbar holds three or four buttons.
            if (nTimelapseSubpageID < m_ConfigToolbar.Buttons.Count)
            {
                // Outside AFC + Best Focus, position 1 has just been disabled as a config header,
                // but it holds the timelapse button and is set again here.
                if (sMode.IndexOf("t") != -1 && !bCheckZPosMode && (eSubsystem != EAutoFocusSubsystem.FocusStabilizerExperiment)) // enable for timelapse unless the AFC experiment mode is active
                {
                    m_ConfigToolbar.Buttons[nTimelapseSubpageID].Enabled = true;
                }
                else
                {
                    m_ConfigToolbar.Buttons[nTimelapseSubpageID].Enabled = false;

                    //
                    // this code is necessary when the user is on the subpage timelapse and switch
                    // to a different experiment
                    //
                    if(m_ConfigToolbar.Buttons[nTimelapseSubpageID].CheckState == true)
                    {
                        this.SelectSubPage(1, false); // Deactivate checkmark visually
                        SelectSubPage(0, true);
                    }
                }
            }
            // A checked Mark&Find button that becomes disabled sends the user back to the
            // best-focus page, like the timelapse branch.
            if (nSpecimenSubpageID < m_ConfigToolbar.Buttons.Count)
            {
                if ((bMarkAndFindActive || bMarkAndFindStatus) && !bCheckZPosMode && (eSubsystem != EAutoFocusSubsystem.FocusStabilizerExperiment))
                {
                    m_ConfigToolbar.Buttons[nSpecimenSubpageID].Enabled = true;
                }
                else
                {
                    m_ConfigToolbar.Buttons[nSpecimenSubpageID].Enabled = false;
                    //
                    // this code is necessary when the user is on the subpage xy and switch
                    // to a different experiment
                    //
                    if (m_ConfigToolbar.Buttons[nSpecimenSubpageID].CheckState == true)
                    {
                        this.SelectSubPage(2, false); // Deactivate checkmark visually
                        SelectSubPage(0, true); // go to Best Focus Page
                    }
                }
            }
        }

		#endregion

		#region Update

        /// <summary>
        /// Selects the item whose stored mode equals the server's ZUseMode, without rebuilding the
        /// list. With no Tag list or no match the selection stays. A failure is traced and shown in
        /// a message box.
        /// </summary>
        protected	void UpdateComboBoxZPositionMode ()
		{
			try
			{
                int nCurrentMode = (int)HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.ZUseMode.Get();

                ArrayList alModes = (ArrayList)m_cbFocusdrive.Tag;

                if (alModes != null)
                {
                    for (int i = 0; i < alModes.Count; i++)
                    {
                        EZUseMode eMode = (EZUseMode)alModes[i];
                        if ((int) eMode == nCurrentMode)
                        {
                            m_cbFocusdrive.SelectedIndexWithoutEvent = i;
                        }
                    }					
				}
			}
			catch (Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				System.Console.WriteLine("Exception :" + ex.Message);
				RALVONOMessageBox.Show("Can't update z position mode combobox in AF.");
			}
		}

		/// <summary>
		/// Server values outside the trackbar's range are ignored, and the bar stays where it was.
		/// </summary>
		protected	void UpdatePrecisionBar ()
		{
			int precision = (int)HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.Precision.Get();
			if(precision >= m_TrackBarPrecision.Minimum && precision <= m_TrackBarPrecision.Maximum)
			{
                m_TrackBarPrecision.ValueWithoutEvent = precision;
			}
		}

		/// <summary>
		/// Once a page has been selected, refreshes that page and returns. Before that, it
		/// refreshes only the precision bar and the focus-drive selection.
		/// </summary>
		protected	void UpdateParameters ()
		{
			if (m_nSelectedSubPageID > -1)
			{
				UpdateSubPage(m_nSelectedSubPageID);
				return;
			}

			UpdatePrecisionBar();

			UpdateComboBoxZPositionMode();
		}

		/// <summary>
		/// Shows the server iterator, with -1 shown as empty text, and disables the N box. It then
		/// checks the radio that matches WorkflowXY; only "every N positions" enables the box
		/// again. Values not listed leave the radios as they were.
		/// </summary>
		protected	void UpdateWorkflowXYSettings ()
		{
			EAutoFocusHSWorkflowXY value  = (EAutoFocusHSWorkflowXY)HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.WorkflowXY.Get();
			int nIterator = (int)HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.WorkflowXYIterator.Get();


			// -1 is the server's "not set" value for the iterator, shown as an empty box.
			if (nIterator == -1)
				m_txtBoxPositions.Text = "";
			else
				m_txtBoxPositions.Text = nIterator.ToString();

			m_txtBoxPositions.Enabled = false;
			switch (value)
			{
				case EAutoFocusHSWorkflowXY.eWorkflowXYEveryNPos:
					rbtn44.Checked = true;
					m_txtBoxPositions.Enabled = true;
					break;
				
				case EAutoFocusHSWorkflowXY.eWorkflowXYAllPos :
					rbtn43.Checked = true;
					break;

				// NoUse is shown as "first position only".
				case EAutoFocusHSWorkflowXY.eWorkflowXYNoUse:
				case EAutoFocusHSWorkflowXY.eWorkflowXYFirstPos:
                    rbtn42.Checked = true;
				    break;
			}
		}

		/// <summary>
		/// Same pattern as the Mark&amp;Find workflow: iterator -1 shows as an empty box, and only
		/// "every N-th cycle" enables it. There is no NoUse case, so that value leaves the radios
		/// unchanged.
		/// </summary>
		protected	void UpdateWorkflowTimelapseSettings ()
		{
			EAutoFocusHSWorkflowTimelapse value = (EAutoFocusHSWorkflowTimelapse)HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.WorkflowTimelapse.Get();
			int nIterator = (int)HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.WorkflowTimelapseIterator.Get();

			if (nIterator == -1)
				m_txtBoxTimes.Text = "";
			else
				m_txtBoxTimes.Text = nIterator.ToString();

			m_txtBoxTimes.Enabled = false;
			switch (value)
			{
				case EAutoFocusHSWorkflowTimelapse.eWorkflowTimelapseEveryNTime:
					rbtn24.Checked = true;
					m_txtBoxTimes.Enabled = true;
					ShowEstimatedInterval(true);
					break;

				case EAutoFocusHSWorkflowTimelapse.eWorkflowTimelapseAllTime:
					rbtn23.Checked = true;
					ShowEstimatedInterval(false);
					break;

				case EAutoFocusHSWorkflowTimelapse.eWorkflowTimelapseFirstTime:
					rbtn22.Checked = true;
					ShowEstimatedInterval(false);
					break;
			}
		}

		/// <summary>
		/// With AFC support, adds or removes the second config button so the toolbar matches the
		/// subsystem. It selects the matching subsystem combo item and copies the item text into
		/// the caption. The experiment subsystem has no item of its own and is shown as continuous
		/// AFC. Finally the workflow buttons and the setup icon are refreshed.
		/// </summary>
		protected	void UpdateSubsystem ()
		{
            int nFocusStabilizerStart = -1;
            int nFocusStabilizerEnd = -1;

            if (m_bIsFocusStabilizerSupported)
            {
                EAutoFocusSubsystem eSubsystem = (EAutoFocusSubsystem)HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.Subsystem.Value;
				EAutoFocusSubsystem eSubsystemTemp = eSubsystem;

                // The combined subsystem needs a second config button, so that one toolbar button
                // opens each of its two settings panels.
                if (eSubsystem == EAutoFocusSubsystem.FocusStabilizerWithBestFocus)
                {
                    // Theres should created another configuration button if this has not already done
                    if (ToolBarButtonSetup2 == null)
                    {
                        CreateSecondConfigToolbarButton();

                        m_ConfigToolbarTooltip.SetToolTip(ToolBarButtonSetup, "Configuration - Adaptive Focus Control");
                        m_ConfigToolbarTooltip.SetToolTip(ToolBarButtonSetup2, "Configuration - Best Focus");
                    }

                    // Insert 2nd config button
                    nFocusStabilizerStart = m_ConfigToolbar.Buttons.IndexOf(ToolBarButtonSetup2);
                    // Buttons and Controls are checked separately, so calling this again while
                    // already in AFC + Best Focus adds nothing twice.
                    if (nFocusStabilizerStart < 0)
                    {
                        m_ConfigToolbar.Buttons.Insert(1, ToolBarButtonSetup2);
                    }
                    nFocusStabilizerEnd = m_ConfigToolbar.Controls.IndexOf(ToolBarButtonSetup2);
                    if (nFocusStabilizerEnd < 0)
                    {
                        m_ConfigToolbar.Controls.Add(ToolBarButtonSetup2);
                        // Moves the new child to index 1 among the toolbar's controls, matching
                        // its position in Buttons.
                        m_ConfigToolbar.Controls.SetChildIndex(ToolBarButtonSetup2, 1);
                    }
                }
                else
                {
                    // 2nd Config button is not required; delete it
                    if (ToolBarButtonSetup2 != null)
                    {
                        nFocusStabilizerStart = m_ConfigToolbar.Buttons.IndexOf(ToolBarButtonSetup2);
                        if (nFocusStabilizerStart >= 0)
                        {
                            m_ConfigToolbar.Buttons.RemoveAt(nFocusStabilizerStart);
                        }
                        nFocusStabilizerEnd = m_ConfigToolbar.Controls.IndexOf(ToolBarButtonSetup2);
                        if (nFocusStabilizerEnd >= 0)
                        {
                            m_ConfigToolbar.Controls.RemoveAt(nFocusStabilizerEnd);
                        }
                        // The tooltips are set only when the button is created, so the next switch
                        // to AFC + Best Focus builds a new button and sets its tooltips again.
                        ToolBarButtonSetup2.Dispose();
                        ToolBarButtonSetup2 = null; // or else it would be used if a different experiment is selected
                    }
                    m_ConfigToolbarTooltip.SetToolTip(ToolBarButtonSetup, "Configuration");
                }

				// Combobox manipulation (experiment with fast lines and frame repeat = 1 wants a special behaviour)
				// Best Focus, Adaptive Focus Control, Adaptive Focus Control + Best Focus
				if(eSubsystem == EAutoFocusSubsystem.FocusStabilizerExperiment)
				{
					// Only the displayed value is swapped; eSubsystem keeps the real server value
					// for the toolbar logic above.
					eSubsystemTemp = EAutoFocusSubsystem.FocusStabilizerContinuous;
				}

				// Set ComboBox correct
				int nIndex = m_alDisplayedSubsystems.IndexOf(eSubsystemTemp);
				if (nIndex >= 0)
				{
					m_cbAutoFocusSubsystem.SelectedIndexWithoutEvent = nIndex;
				}
				else 
				{
					m_cbAutoFocusSubsystem.SelectedIndexWithoutEvent = -1; // Kein gültiger Wert
				}

                this.Text = "Autofocus: " + m_cbAutoFocusSubsystem.Text;

                UpdateSubpageSelection();
                UpdateAFCToolBarSetupIcon();
            }
        }

        /// <summary>
        /// Passes the AFC zone range and count to the position display and shows the objective's
        /// magnification, but only while the stabilizer panel (index 3) is shown. It enables that
        /// panel only when the objective at the current slot supports AFC. A range whose minimum is
        /// zero or equal to its maximum is labelled as lacking AFC support.
        /// </summary>
        protected void UpdateObjectiveData()
        {
            //Zonen max/min und zonecount an PSD-Anzeige weiterleiten
            double dZoneRangeMin = HWServerConnection.ServerStateNode_Root.Instance.Microscope.AFC.ZoneRangeMin.Value;
            double dZoneRangeMax = HWServerConnection.ServerStateNode_Root.Instance.Microscope.AFC.ZoneRangeMax.Value;
            int nZoneCount = HWServerConnection.ServerStateNode_Root.Instance.Microscope.AFC.ZoneCount.Value; 

            // Negative bounds count as not set and are replaced by 0, which the label test below
            // then reports as no support.
            if ((dZoneRangeMin < 0) || (dZoneRangeMax < 0)) // nicht initialisiert; Prüfung nicht notwendig
            {
                dZoneRangeMin = 0;
                dZoneRangeMax = 0;
            }

            // Get Objective Name; Slot 6 = Condensor is excluded; Otherwise, the last element will be displayed at first selection
            int nSlotPos = (int)HWServerConnection.ServerStateNode_Root.Instance.Microscope.SlotPosition.Value;

            // A slot position outside the objective list skips every update in this method.
            if (nSlotPos >= 0 && nSlotPos < HWServerConnection.ServerStateNode_Root.Instance.Microscope.ObjectiveList.Count)
            {
                HWServerConnection.ServerStateNode_ObjectiveInfo oObjInfo = HWServerConnection.ServerStateNode_Root.Instance.Microscope.ObjectiveList[nSlotPos] as HWServerConnection.ServerStateNode_ObjectiveInfo;
                    
                // Enables or disables the subpage set depends on current subsystem
                if (m_nSelectedSubPageID > 2) {
                    EnableSubPage(0, oObjInfo.IsAFCApplicable.Value); // id 0 resolves to 3 = FocusStabilizerSubpage in the stabilizer subsystems
                    m_lblObjective.Text = ("Objective: " + oObjInfo.Magnification.Value.ToString()+ "x");
                    m_FSZPositionDisplayControl.ZoneRangeMin = dZoneRangeMin;
                    m_FSZPositionDisplayControl.ZoneRangeMax = dZoneRangeMax;
                    m_FSZPositionDisplayControl.ZoneCountMax = nZoneCount;
                    m_FSZPositionDisplayControl.Invalidate();
                    
					// Example: min 0 and max 5000 give the no-support label; min 1000 and max 5000
					// give a blank.
					if (dZoneRangeMin > 0 && dZoneRangeMin != dZoneRangeMax) m_lblObjective2.Text = " "; 
					else m_lblObjective2.Text = "(no AFC-Support)";
                }
            }
        }

        /// <summary>
        /// Turns both LED statuses into colors for the status display and hides the position
        /// display while LED 1 reports ServoOptimized. It also refreshes the set-point marker,
        /// since whether that marker shows depends on the LEDs too.
        /// </summary>
        protected void UpdateFocusStabilizerStatus()
        {
            if (m_bIsFocusStabilizerSupported)
            {
                EAFCLEDStatus eStatusLED1 = (EAFCLEDStatus)HWServerConnection.ServerStateNode_Root.Instance.Microscope.AFC.StatusLED1.Value;
                EAFCLEDStatus eStatusLED2 = (EAFCLEDStatus)HWServerConnection.ServerStateNode_Root.Instance.Microscope.AFC.StatusLED2.Value;
                EAFCLEDColor eColorLED1 = GetLEDColorFromStatus(eStatusLED1);
                EAFCLEDColor eColorLED2 = GetLEDColorFromStatus(eStatusLED2);

                // in status 3 the slider can not be displayed
                if (HWServerConnection.ServerStateNode_Root.Instance.Microscope.AFC.StatusLED1.Value == (int)EAFCLEDStatus.ServoOptimized)
                {
                    m_FSZPositionDisplayControl.Visible = false;
                }
                else
                {
                    m_FSZPositionDisplayControl.Visible = true;
                }

                // Both colors come from m_dictFSStatusColors, which exists here because this block
                // runs only with AFC support.
                m_ModuleLEDAFStatusDisplay.SetLEDColor(eColorLED1, eColorLED2);
                UpdateFocusStabilizerSetPointOffset();
            }
        }

        protected void UpdateFocusStabilizerActivateState()
        {
            if (m_bIsFocusStabilizerSupported)
            {
                bool bState = HWServerConnection.ServerStateNode_Root.Instance.Microscope.AFC.IsMirrorActive.Value;
                m_chboxFSActivate.Checked = bState;
            }
        }

        /// <summary>
        /// Sets the radio and set-position box from server state. The experiment subsystem shows
        /// Continuous, ticked while the microscope holds Z. Any other subsystem shows On demand,
        /// ticked while the stored experiment offset is positive. The caption is synced last.
        /// </summary>
        protected void UpdateFocusStabilizerModeControls()
        {
            if (m_bIsFocusStabilizerSupported)
            {
                EAutoFocusSubsystem eSubsystem = (EAutoFocusSubsystem)HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.Subsystem.Value;

                if (eSubsystem == EAutoFocusSubsystem.FocusStabilizerExperiment)
                {
                    m_RadioFSActivateHold.Checked = true;
                    bool bIsHolding = HWServerConnection.ServerStateNode_Root.Instance.Microscope.AFC.IsHoldCurrentZPos.Value;
                    if (bIsHolding) m_chboxFSSetPosition.Checked = true;
                    else m_chboxFSSetPosition.Checked = false;
                }
                else
                {
                    m_RadioFSUseInExperiment.Checked = true;
                    double dOffset = HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.AFCOffset.Value;

                    if (IsValidExperimentOffset(dOffset))
                    {
                        m_chboxFSSetPosition.Checked = true;
                    }
                    else 
                    {
                        m_chboxFSSetPosition.Checked = false;
                    }
                }

                // The mode group is re-enabled or disabled from IsFSHoldAvailable only while the
                // scan state is idle.
                EScanState eScanState = (EScanState)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState.Get();
                bool bIsScanning = (eScanState == EScanState.eScanIdle);

                if (bIsScanning)
                {
					if (IsFSHoldAvailable()) EnableControlsGroupFSMode(true);
                    else EnableControlsGroupFSMode(false);
                }

				SetCheckboxFSSetPointText();
            }
        }

        /// <summary>
        /// Splits the server's current PSD offset into a zone and a value within that zone: 15230
        /// gives zone 1 and 5230. Offsets of zero or below stay in zone 0 and pass through
        /// unchanged.
        /// </summary>
        protected void UpdateFocusStabilizerCurrentOffset()
        {
            int nStatusLED1 = HWServerConnection.ServerStateNode_Root.Instance.Microscope.AFC.StatusLED1.Value;
            int nStatusLED2 = HWServerConnection.ServerStateNode_Root.Instance.Microscope.AFC.StatusLED2.Value;
            double dPSDValue = HWServerConnection.ServerStateNode_Root.Instance.Microscope.AFC.CurrentOffset.Value;
            int nZone = GetFocusStabilizerZoneIdentifier(dPSDValue);

            m_FSZPositionDisplayControl.PSDCurrentValue = dPSDValue - (nZone * 10000);
            m_FSZPositionDisplayControl.ZoneIdentifier = nZone;
        }

        /// <summary>
        /// Sets the set-point marker to -2 when LED 1 shows ServoOff or LED 2 shows a lock-range or
        /// zone-range error. Otherwise it shows the set-point offset minus its zone multiple.
        /// </summary>
        protected void UpdateFocusStabilizerSetPointOffset()
        {
            EAFCLEDStatus eStatusLED1 = (EAFCLEDStatus)HWServerConnection.ServerStateNode_Root.Instance.Microscope.AFC.StatusLED1.Value;
            EAFCLEDStatus eStatusLED2 = (EAFCLEDStatus)HWServerConnection.ServerStateNode_Root.Instance.Microscope.AFC.StatusLED2.Value;
            
            double dPSDValue = HWServerConnection.ServerStateNode_Root.Instance.Microscope.AFC.SetPointOffset.Value;
            int nZone = GetFocusStabilizerZoneIdentifier(dPSDValue);

            if (eStatusLED1 != EAFCLEDStatus.ServoOff && 
                eStatusLED2 != EAFCLEDStatus.ReenterLockRangeError && 
                eStatusLED2 != EAFCLEDStatus.ZoneRangeError)
            {
                m_FSZPositionDisplayControl.PSDSetPointValue = dPSDValue - (nZone * 10000);
            }
            else
            {
                m_FSZPositionDisplayControl.PSDSetPointValue = -2;
            }
        }

        /// <summary>
        /// Shows the stored experiment offset on the display, split like the other offsets.
        /// </summary>
        protected void UpdateFocusStabilizerExperimentPSDValue()
        {
            EAutoFocusSubsystem eSubsystem = (EAutoFocusSubsystem)HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.Subsystem.Value;
            double dPSDValue = HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.AFCOffset.Value;
            int nZone = GetFocusStabilizerZoneIdentifier(dPSDValue);

            m_FSZPositionDisplayControl.PSDExperimentValue = dPSDValue - (nZone * 10000);
            
            // Subsystem = ExpMode = 2; Offset negative  = Control wird zurückgesetzt
            if (dPSDValue <= 0)
            {
                // Clearing writes -2, so this unticks the set-position box after any clear.
                m_chboxFSSetPosition.Checked = false;
            }
        }

        /// <summary>
        /// Can only enable the mode group, never disable it. It needs AFC, LED 1 not at ServoOff,
        /// at least one stage position and either Mark&amp;Find state.
        /// </summary>
        protected void UpdateFocusStabilizerStagePositionsDependencies()
        {
            bool bMarkAndFindActive = m_GUISubject.BioMappingState.Value;
            bool bMarkAndFindStatus = m_GUISubject.MarkAndFindState.Value;

            EAFCLEDStatus eStatusLED1 = (EAFCLEDStatus)HWServerConnection.ServerStateNode_Root.Instance.Microscope.AFC.StatusLED1.Value;
            
            if (m_bIsFocusStabilizerSupported && (eStatusLED1 != EAFCLEDStatus.ServoOff))
            {
                int nNumberOfPositions = HWServerConnection.ServerStateNode_Root.Instance.Stage.PointListSize.Value;
                if (nNumberOfPositions > 0)
                {
                    if ((bMarkAndFindActive || bMarkAndFindStatus)) 
					{
						EnableControlsGroupFSMode(true);
					}
				}
            }
        }

        /// <summary>
        /// The plain config icon is used only for Best Focus; every other subsystem shows the AFC
        /// variant.
        /// </summary>
        protected void UpdateAFCToolBarSetupIcon()
        {
            EAutoFocusSubsystem eSubsystem = (EAutoFocusSubsystem)HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.Subsystem.Value;
            if (eSubsystem == EAutoFocusSubsystem.BestFocus)
            {
                ToolBarButtonSetup.Image = ResObj.Instance.GetBitmap("ID_ICON_AUTOFOCUSHS_CONFIG");
                ToolBarButtonSetup.DisabledImage = ResObj.Instance.GetBitmap("ID_ICON_AUTOFOCUSHS_CONFIG_DISABLED");
            }
            else
            {
                ToolBarButtonSetup.Image = ResObj.Instance.GetBitmap("ID_ICON_AUTOFOCUSHS_CONFIG_AFC");
                ToolBarButtonSetup.DisabledImage = ResObj.Instance.GetBitmap("ID_ICON_AUTOFOCUSHS_CONFIG_AFC_DISABLED");
            }

        }

        /// <summary>
        /// Zones are 10000 units wide: 9999.9 is zone 0, 10000 is zone 1 and 23500 is zone 2,
        /// because the int cast drops the fraction. Zero and negative values, including the -2
        /// empty marker, give zone 0.
        /// </summary>
        protected int GetFocusStabilizerZoneIdentifier(double dPSDValue)
        {
            int nZoneIdentifier = 0;

            if (dPSDValue > 0)
            {
                nZoneIdentifier = (int)(dPSDValue / 10000);
            }

            // Under 0 means out of range | also dPSDValue = -2 is possible
            return nZoneIdentifier;
        }

        /// <summary>
        /// Inclusive at both ends, checked against the range last passed to the position display.
        /// </summary>
        protected bool IsValidCurrentOffset(double dCurrentOffset)
        {
            if (dCurrentOffset >= m_FSZPositionDisplayControl.ZoneRangeMin && 
                dCurrentOffset <= m_FSZPositionDisplayControl.ZoneRangeMax)
            {
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Only values above zero count as a set offset, so 0 and -2 both mean none.
        /// </summary>
        protected bool IsValidExperimentOffset(double dExperimentOffset)
        {
            if (dExperimentOffset > 0)
            {
                return true;
            }
            
            return false;
        }
        #endregion

		#region Submit
		/// <summary>
		/// Returns nDefault when Convert.ToInt32 throws, for example on empty text, "abc" or a
		/// value above int.MaxValue, and traces the exception. Null text is not an error for
		/// Convert.ToInt32(string) and yields 0.
		/// </summary>
		private	int CovertTextToInt(string Text, int nDefault)
		{
			int nNew = nDefault;
			try
			{
				nNew = Convert.ToInt32(Text);
			}
			catch (Exception ex)
			{
				DebugTracer Trace = new DebugTracer();
				Trace.Write(ex);
				Trace.Trace();
			}
			return nNew;
		}
		
		/// <summary>
		/// Rewrites the box as the canonical number, so "007" becomes "7". It writes to the server
		/// only when the new value differs both from the old value and from what the server holds
		/// now.
		/// </summary>
		private void SubmitRangeValue(int nOldVal, int nNewVal)
		{
            if (m_TextBoxCaptureRange.Text != nNewVal.ToString())
			{
				m_TextBoxCaptureRange.Text = nNewVal.ToString();
			}

            if (nOldVal != nNewVal && nNewVal != (int)HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.FocusRange.Get())
			{
				HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.FocusRange.Set(nNewVal);
				m_Observer.Update();
			}
		}

		/// <summary>
		/// Always writes the trackbar value; bUpdateObserver only decides whether observers are
		/// notified.
		/// </summary>
		private	void SubmitPrecision (bool bUpdateObserver)
		{
			int nPrecision = m_TrackBarPrecision.Value;
			HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.Precision.Set(nPrecision);
			if (bUpdateObserver)
			{
				m_Observer.Update();
			}
		}

		/// <summary>
		/// Maps the combo index through the Tag list to the enum. With nothing selected, nothing is
		/// written.
		/// </summary>
		private	void SubmitZPositionMode (bool bUpdateObserver)
		{
			if (m_cbFocusdrive.SelectedIndex >= 0)
			{
				ArrayList alModes = (ArrayList)m_cbFocusdrive.Tag;
				EZUseMode eMode = (EZUseMode)alModes[m_cbFocusdrive.SelectedIndex];

				HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.ZUseMode.Set((int)eMode);
				if (bUpdateObserver)
				{
					m_Observer.Update();
				}
			}
		}

		private	void SubmitWorkflowTimelapseMode (EAutoFocusHSWorkflowTimelapse type, bool bUpdateObserver)
		{
			HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.WorkflowTimelapse.Set((int)type);
			if (bUpdateObserver)
			{
				m_Observer.Update();
			}
		}

		/// <summary>
		/// Parses the box, raises values below 1 to 1 and shows the raised text, then writes only a
		/// changed value. A parse failure happens before nOld is read, so the box is then set to
		/// "0".
		/// </summary>
		private	void SubmitWorkflowTimelapseIterator (bool bUpdateObserver)
		{
			int nOld = 0;
			int nNew = 0;

			try
			{
				nNew = Convert.ToInt32(m_txtBoxTimes.Text);
				if (nNew < 1)
				{
					nNew = 1;
					m_txtBoxTimes.Text = nNew.ToString();
				}

				nOld = (int)HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.WorkflowTimelapseIterator.Get();
				if (nNew != nOld)
				{
					HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.WorkflowTimelapseIterator.Set(nNew);
					if (bUpdateObserver)
					{
						m_Observer.Update();
					}
				}

				ShowEstimatedInterval(true);
			}
			catch (Exception ex)
			{
				m_txtBoxTimes.Text = nOld.ToString();

				DebugTracer Trace = new DebugTracer();
				Trace.Write(ex);
				Trace.Trace();
			}
		}

		private	void SubmitWorkflowXYMode (EAutoFocusHSWorkflowXY type, bool bUpdateObserver)
		{
			HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.WorkflowXY.Set((int)type);
			if (bUpdateObserver)
			{
				m_Observer.Update();
			}
		}

		/// <summary>
		/// Same rules as the timelapse iterator, applied to the Mark&amp;Find position iterator and
		/// its box.
		/// </summary>
		private	void SubmitWorkflowXYIterator (bool bUpdateObserver	)
		{
			int nOld = 0;
			int nNew = 0;

			try
			{
				nNew = Convert.ToInt32(m_txtBoxPositions.Text);
				if (nNew < 1)
				{
					nNew = 1;
					m_txtBoxPositions.Text = nNew.ToString();
				}

				nOld = (int)HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.WorkflowXYIterator.Get();
				if (nNew != nOld)
				{
					HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.WorkflowXYIterator.Set(nNew);
					if (bUpdateObserver)
					{
						m_Observer.Update();
					}
				}
			}
			catch (Exception ex)
			{
				m_txtBoxPositions.Text = nOld.ToString();

				DebugTracer Trace = new DebugTracer();
				Trace.Write(ex);
				Trace.Trace();
			}
		}

        /// <summary>
        /// Turns the combo choice into the server subsystem: the continuous AFC item is written as
        /// the experiment subsystem unless the On demand radio is checked. Example: "Adaptive Focus
        /// Control" with Continuous checked writes FocusStabilizerExperiment. After the write, the
        /// toolbar, combo and visible page are rebuilt.
        /// </summary>
        private void SubmitNewSubsystem(bool bSendUpdate)
        {
            int nItem = m_cbAutoFocusSubsystem.SelectedIndex;

            if (nItem >= 0 && nItem < m_alDisplayedSubsystems.Count)
            {
                EAutoFocusSubsystem eSelectedSubsystem = (EAutoFocusSubsystem)m_alDisplayedSubsystems[nItem]; 
                EAutoFocusSubsystem eSet;
                // Values 0 = BestFocus; 1 = FocusStabilizerContinuous; 3 = AFC + BestFocus
                // For the ExperimentMode =FocusSabilizerExperiment(#2) there should be created another seperated mode
                // The experiment mode is the old active AFC mode; m_Radio1: hold or free
                if (eSelectedSubsystem == EAutoFocusSubsystem.FocusStabilizerContinuous && !m_RadioFSUseInExperiment.Checked)
                {   
                    // The radio state is part of the subsystem value, which is why the radio
                    // handlers submit the subsystem again through FocusStabilizerUseInExperiment.
                    eSet = EAutoFocusSubsystem.FocusStabilizerExperiment;
                }
                else 
                {
                    eSet = eSelectedSubsystem;
                }

                // Overview Pictire wants dynamic LED-Display in FocusStabilizerExperimentMode
                m_ModuleLEDAFStatusDisplay.Visible = (eSelectedSubsystem != EAutoFocusSubsystem.BestFocus);

                HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.Subsystem.Value = (int)eSet; // the changes are done immediatly = yet in GUI Scope
                
                if (bSendUpdate) m_Observer.Update();

                // Because of this rebuild, every caller, including FocusStabilizerUseInExperiment,
                // also ends up on page 0.
                UpdateSubsystem();
                SelectSubPage(0, true);
                UpdateSubPage(m_nSelectedSubPageID);
            }
        }

		private void ShowEstimatedInterval(bool bState)
		{
		}

        /// <summary>
        /// Runs the activate command under a wait cursor. On success the mode group follows the new
        /// state; switching off also unchecks both radios and clears the experiment offset and the
        /// hold.
        /// </summary>
        private void FocusStabilzerActivate(bool bState)
        {
            Cursor.Current = Cursors.WaitCursor;

            CommandsMicroscope_FocusStabilizerActivate oCommand = new CommandsMicroscope_FocusStabilizerActivate(bState);
            bool bOK = oCommand.Do();

            if (bOK)
            {
                EnableControlsGroupFSMode(bState);

                if (!bState) // if off...
                {
                    // -- Select first radio option
                    m_RadioFSUseInExperiment.Checked = bState;
                    FocusStabilizerUseInExperiment(bState);
                    m_RadioFSActivateHold.Checked = bState;
                    FocusStabilzerActivateAndHoldZPos(bState);
                }
            }

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Sends the hold-optimized command for bState under a wait cursor.
        /// </summary>
        private void FocusStabilzerActivateAndHoldZPos(bool bState)
        {
            Cursor.Current = Cursors.WaitCursor;

            CommandsMicroscope_FocusStabilizerHoldOptimized oCommand = new CommandsMicroscope_FocusStabilizerHoldOptimized(bState);
            bool bOK = oCommand.Do();

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Chooses the experiment offset. When enabling, it takes the hold set-point if the
        /// microscope is holding, otherwise the current offset after an optimize command. When
        /// disabling, it takes -2. It then writes AFCOffset, notifies observers, refreshes the
        /// display and submits the subsystem again, which switches between the experiment and
        /// continuous subsystems according to the radios.
        /// </summary>
        private void FocusStabilizerUseInExperiment(bool bState)
        {
            double dCurrentOffset = -2;
            bool bIsHolding = HWServerConnection.ServerStateNode_Root.Instance.Microscope.AFC.IsHoldCurrentZPos.Value;

            if (bState)
            {
                if (bIsHolding)
                {
                    dCurrentOffset = HWServerConnection.ServerStateNode_Root.Instance.Microscope.AFC.SetPointOffset.Value;
                }
                else 
                {
                    Cursor.Current = Cursors.WaitCursor;
                    CommandsMicroscope_FocusStabilizerOptimizeOffset oCommand = new CommandsMicroscope_FocusStabilizerOptimizeOffset();
                    oCommand.Do();
                    Cursor.Current = Cursors.Default;

                    // Store value in UI even if command was not successful
                    dCurrentOffset = HWServerConnection.ServerStateNode_Root.Instance.Microscope.AFC.CurrentOffset.Value;
                }
            }

            HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.AFCOffset.Set(dCurrentOffset);
            m_Observer.Update();
            UpdateFocusStabilizerExperimentPSDValue();
            SubmitNewSubsystem(true);
        }

        /// <summary>
        /// Called only from UpdateFocusStabilizerStatus inside its AFC-support check, so the map
        /// exists. On a missing status TryGetValue writes default(EAFCLEDColor) into eColor, so
        /// that value is what is returned.
        /// </summary>
        private EAFCLEDColor GetLEDColorFromStatus(EAFCLEDStatus eStatusLED)
        {
            EAFCLEDColor eColor = EAFCLEDColor.OFF; ;

            m_dictFSStatusColors.TryGetValue(eStatusLED, out eColor);
            return eColor;
        }
		#endregion

		#endregion

		#region Observer Update
		/// <summary>
		/// Tests each registered entry with HasEntryChanged and runs the matching refresh. Several
		/// entries can change in one notification, so the branches are independent and run in
		/// source order. Sequence entries are handled only for confocal sources.
		/// </summary>
		private void m_Observer_UpdateEvent(object source, EventArgs e)
		{
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.AutoFocusModeList))
			{
				InitComboBoxType(true);
			}
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.FocusRange))
			{
                // Parses the box with the server value as fallback and passes the result as the
                // old value, with the server value as the new one. The box thus ends up showing
                // the server value, and nothing is written because the new value already equals
                // the server's.
                int nNewValue = ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.FocusRange.Value;
                nNewValue = CovertTextToInt(m_TextBoxCaptureRange.Text, nNewValue);
				SubmitRangeValue(nNewValue, (int)HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.FocusRange.Get());
			}
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.Precision)
				||
				m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.ZUseMode))
			{
				// Give the subpages the chance to
				// update their controls
				UpdateSubpageSelection();
				// UpdateSubpageSelection runs first, so a page change it makes happens before
				// UpdateParameters refreshes the selected page.
				UpdateParameters();
			}

			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.CanDoConfocal))
			{
				m_ComboAnalyzeType.Visible = true;
			}

			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.ZUseMode)
				||
				m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ZUseModeList))
			{
				// A ZUseMode change reaches this branch and the one above, so the combo is rebuilt
				// after UpdateParameters has already reselected it.
				InitComboBoxZPositionMode();
			}
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.CurrentAutoFocusMode))
			{
                // false keeps the items and only reselects the current mode.
                InitComboBoxType(false);
                UpdateSubpageSelection();
			}
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.AFAnalyseType))
			{
				// A type change rebuilds the whole list, applying the ATLMode and confocal filters
				// again.
				InitComboBoxAnalyzeType();
			}
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.AutofocusChannel))
			{
				InitComboBoxChannel(false);
			}
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.AutofocusChannelList))
			{
				InitComboBoxChannel(true);
			}
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.CanDoSeriesScanAutofocus))
			{
				// reinit
				InitComboBoxChannel(true);
				ResizeControls();
			}
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType))
			{
				// new setup
				m_SystemType = (EDataSource)(int)(uint)ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType.Get();
				ResizeControls();
			}
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.AutofocusChannel))
			{
				// standard
				InitComboBoxChannel(false);
			}
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.AutofocusChannelList))
			{
				// standard
				InitComboBoxChannel(true);
			}
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.CanDoSeriesScanAutofocus))
			{
				// reinit
				InitComboBoxChannel(true);
				ResizeControls();
			}
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ActiveScanMode)
				||
				m_Observer.HasEntryChanged(m_GUISubject.MarkAndFindState)
				||
				m_Observer.HasEntryChanged(m_GUISubject.BioMappingState)
				)
			{
				// Scan-mode and Mark&Find changes decide which workflow buttons are enabled.
				UpdateSubpageSelection();
			}
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.TStackInfo.DelayTime))
			{
				UpdateWorkflowTimelapseSettings();
			}
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Microscope.SlotPosition) && m_bIsFocusStabilizerSupported)
            {
                // A slot change clears the stored AFC offset and disables Recall before the new
                // objective's zones are shown.
                DeleteStoredAFCPosition();
                UpdateStoreRecallButtons();
                UpdateObjectiveData();
            }
            // A server-side subsystem change rebuilds the toolbar and returns to page 0, just as a
            // combo change does.
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.Subsystem) && m_bIsFocusStabilizerSupported)
            {
                UpdateSubsystem();
                SelectSubPage(0, true);
                UpdateSubPage(m_nSelectedSubPageID);
            }
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Microscope.AFC.StatusLED1) ||
                m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Microscope.AFC.StatusLED2))
            {
                // LED changes affect both the colors and whether hold is available, so the mode
                // controls are synced too.
                UpdateFocusStabilizerStatus();
                UpdateFocusStabilizerModeControls();
            }
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Microscope.AFC.IsMirrorActive) && m_bIsFocusStabilizerSupported)
            {
                // Turning the mirror on or off clears the stored offset and refreshes every
                // stabilizer reading and the mode controls.
                DeleteStoredAFCPosition();
                UpdateFocusStabilizerActivateState();
                UpdateFocusStabilizerCurrentOffset();
                UpdateFocusStabilizerSetPointOffset();
                UpdateFocusStabilizerExperimentPSDValue();
                UpdateFocusStabilizerModeControls();
            }
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Microscope.AFC.IsHoldCurrentZPos))
            {
                // Ensures that only one option is active at the same time
                // Auto Deactivates powered value set
                DeactivateFocusStabilizerUseInExperiment();

                // Syncs the radio and set-position box with the new hold state.
                UpdateFocusStabilizerModeControls();
            }
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Microscope.AFC.CurrentOffset))
            {
                UpdateFocusStabilizerCurrentOffset();
            }
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Microscope.AFC.SetPointOffset))
            {
                UpdateFocusStabilizerSetPointOffset();
            }
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.AFCOffset))
            {
                UpdateFocusStabilizerExperimentPSDValue();
                UpdateFocusStabilizerModeControls();
            }
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Stage.PointListSize) && m_bIsFocusStabilizerSupported)
            {
                UpdateFocusStabilizerStagePositionsDependencies();
            }
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Microscope.AFC.ZoneRangeMin) ||
                m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Microscope.AFC.ZoneRangeMax))
            {
                if (m_bIsFocusStabilizerSupported)
                {
                    // Runs with AFC support only, so the zone display receives range values
                    // whenever the server reports them.
                    UpdateObjectiveData(); // No valid max and min values at the beginning
                    UpdateFocusStabilizerCurrentOffset();
                }
            }

			// Sequence entries matter only for confocal sources, matching the check inside
			// InitComboBoxSequence.
			if (m_SystemType == EDataSource.eDataSourceConfocal)
			{
				if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.CanDoAutoFocusSequence))
				{
					m_ComboSequence.Enabled = (bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.CanDoAutoFocusSequence.Get();
					// A change in sequence capability rebuilds the list and runs the layout again,
					// since ResizeControls also sets the sequence controls' enabled state.
					InitComboBoxSequence(true);
					ResizeControls();
				}
				if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.CountEntry))
				{
					InitComboBoxSequence(true);
				}
				if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.AutofocusSequence))
				{
					InitComboBoxSequence(false);
				}
			}
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.UseFixSliceCount))
			{
				UpdatePrecisionControls();
			}
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.FixSliceCount))
			{
				// false copies the server value into the box without submitting it back.
				SubmitSliceCount(false);
			}
		}
		#endregion
	}
}
