/*
 * Shows one toggle button for each wavelength that the notch-filter helper reports for the
 * white-light laser, and tunes the supercontinuum source when a button is chosen. The constructor
 * picks the first AOTF whose type value is 90, registers it and several acquisition entries with
 * an observer, then builds the toolbar. The observer enables the panel only in the FLIM wizard
 * mode and only when micro FLIM with the WLL is possible. Checking a button makes it the only
 * checked one, activates micro FLIM on the first check, sets the wavelength and marks the AOTF's
 * first line; unchecking deactivates micro FLIM.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using GUISubject;
using GUISubject.Helper;
using VelmeTro.GUI;
using VelmeTro.SubControls;
using SoftwarePatterns;
using BRABETIX;

namespace LASLife.Modules
{
    /// <summary>
    /// class ModuleWLLNotchLineSelection
    /// </summary>
    public class ModuleWLLNotchLineSelection : LMSControlPanel
	{
        private IObserver                   m_Observer;
        private LMSToolBar                  m_ToolBarNotchLines;
        /// <summary>
        /// Holds the first AOTF in the list whose type value is 90, or null when there is none.
        /// </summary>
        private HWServerConnection.ServerStateNode_AOTF SuperContinuumAOTF;
        private ArrayList                   m_FilterWavelengths;

        /// <summary>
        /// Mirrors the toolbar's row count; it is set in CreateNotchLinesToolBar and in
        /// ResizeControls.
        /// </summary>
        private int                         m_Rows;
        /// <summary>
        /// True until a checked button sends the activation command. It is set back to true on
        /// uncheck, so activation runs once after each uncheck.
        /// </summary>
        private bool m_bFirstButtonClick = true;

        /// <summary>
        /// Constructor.
        /// </summary>
        public ModuleWLLNotchLineSelection()
        {
            LinkHelp("DLG_smd_flim_setup_flim_filter_supported_wll_lines.html");

            SuperContinuumAOTF = null;
            // The loop stops at the first match, so later AOTFs with the same type are ignored.
            foreach (HWServerConnection.ServerStateNode_AOTF aotf in HWServerConnection.ServerStateNode_Root.Instance.Confocal.AOTFList)
            {
                if (aotf.AOTFeType.Value == 90)
                {
                    SuperContinuumAOTF = aotf;
                    break;
                }
            }

            //observer
            m_Observer = SubjectManager.CreateObserver("ModuleWLLNotchLineSelection");
            m_Observer.UpdateEvent += OnUpdateObserver;

            // Registration is skipped when no matching AOTF was found.
            if (SuperContinuumAOTF != null)
            {
                m_Observer.Register(SuperContinuumAOTF);
            }
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FLIM.CanDoMicroFLIMWLL);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FLIM.IsMicroFLIMWLL);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.NotchFilterWheel2);

            m_bFirstButtonClick = true;

            InitControl();
            CreateControls();
        }

        protected override void Dispose(bool disposing)
        {
            if (m_Observer != null)
            {
                m_Observer.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Observer

        private void OnUpdateObserver(System.Object sender, EventArgs e)
        {
            // Only changes to ATL mode or CanDoMicroFLIMWLL update Enabled; the other registered
            // entries do nothing here.
            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode) 
                || m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FLIM.CanDoMicroFLIMWLL))
            {
                EATLUIMode atlMode = (EATLUIMode)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Get();

                if (atlMode == EATLUIMode.eATLUIModeWizardFLIM && HWServerConnection.ServerStateNode_Root.Instance.Acquire.FLIM.CanDoMicroFLIMWLL.Value)
                {
                    Enabled = true;
                }
                else
                {
                    Enabled = false;
                }
            }
        }

        private void m_ToolBarNotchLines_ButtonClick(object sender, EventArgs e)
        {
            try
            {
                // Any args type other than ToolBarBtnClickEventArgs throws here and is traced by
                // the catch.
                LMSToolBar.ToolBarBtnClickEventArgs btn = (LMSToolBar.ToolBarBtnClickEventArgs)e;

                if (btn.Button.CheckState == true)
                {
                    if (m_bFirstButtonClick)
                    {
                        new HWServerConnection.Command_ATL_FLIM_ActivateMicroFLIM { bActivate = true }.Do();
                        m_bFirstButtonClick = false;
                    }

                    // Tag is an object, so == compares references and matches the clicked button's
                    // own tag. Every other button is cleared, so the toggles act as a single
                    // choice.
                    foreach (ToolBarBtn tempButton in m_ToolBarNotchLines.Buttons)
                    {
                        tempButton.CheckState = false;
                        if (tempButton.Tag == btn.Button.Tag)
                        {
                            tempButton.CheckState = true;
                        }
                    }

                    // Unboxes the wavelength that UpdateNotchLinesToolBar stored as the tag.
                    int nWaveLength = (int)btn.Button.Tag;

                    new HWServerConnection.CommandScanner_SetSupercontinuumWavelength { nLineIndex = 0, nWaveLength = nWaveLength }.Do();

                    HWServerConnection.ServerStateNode_AOTFLaserLine aotfLaserLine = (HWServerConnection.ServerStateNode_AOTFLaserLine)SuperContinuumAOTF[0];
                    aotfLaserLine.IsLineChecked.Value = btn.Button.CheckState;
                }
                else
                {
                    // Resetting the flag makes the next checked button send the activation command
                    // again.
                    m_bFirstButtonClick = true;
                    new HWServerConnection.Command_ATL_FLIM_ActivateMicroFLIM { bActivate = false }.Do();
                }
            }
            catch (Exception exc)
            {
                // Exceptions from the handler are written out and traced through a DebugTracer
                // instead of propagating to the toolbar.
                DebugTracer debugTracer = new DebugTracer();
                debugTracer.Write(exc);
                debugTracer.Trace();
            }
        }
        #endregion

        /// <summary>
        /// Every resize re-centres the toolbar and may adjust the panel height.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            ResizeControls();
        }
       
        #region initialization & (de)construction

        /// <summary>
        /// Initialize control.
        /// </summary>
        protected void InitControl()
        {
            this.Text = "Filter Supported WLL-Lines";
            this.Name = "ModuleWLLNotchLineSelection";
        }

        /// <summary>
        /// Create controls for the module.
        /// </summary>
        protected void CreateControls()
        {
            // Each entry in the list is cast to int when the buttons are built.
            m_FilterWavelengths = NotchFilterHelper.GetFilterWavelengthListForWLL();

            CreateNotchLinesToolBar();
            UpdateNotchLinesToolBar();
        }

        protected void CreateNotchLinesToolBar()
        {
            m_ToolBarNotchLines = new LMSToolBar();
            m_ToolBarNotchLines.Name = "m_ToolBarNotchLines";
            // The toolbar starts with one row of at most seven columns; the size set here is
            // replaced once the buttons are built.
            m_ToolBarNotchLines.Rows = m_Rows = 1;
            m_ToolBarNotchLines.Columns = 7;
            m_ToolBarNotchLines.MaxColumnCount = 7;
            m_ToolBarNotchLines.Size = new System.Drawing.Size(215, 37);
            m_ToolBarNotchLines.Location = new System.Drawing.Point((Width - m_ToolBarNotchLines.Width) / 2, 25);
            m_ToolBarNotchLines.Font = VelmeTro.General.FontHelper.GetUnivers57Font(9, System.Drawing.FontStyle.Bold);
            m_ToolBarNotchLines.ButtonClick += new System.EventHandler(m_ToolBarNotchLines_ButtonClick);

            Controls.Add(m_ToolBarNotchLines);
        }

        protected void UpdateNotchLinesToolBar()
        {
            try
            {
                // With a null list the toolbar is left as created.
                if (m_FilterWavelengths != null)
                {
                    int i = 0;
                    foreach (ToolBarBtn tempButton in m_ToolBarNotchLines.Buttons)
                    {
                        // Old buttons are disposed before the collection is cleared, so a rebuild
                        // does not leave them undisposed.
                        tempButton.Dispose();
                    }
                    m_ToolBarNotchLines.Buttons.Clear();

                    foreach (int wavelength in m_FilterWavelengths)
                    {
                        ToolBarBtn btNew = new ToolBarBtn();
                        btNew.Style = ToolBarBtnStyle.Toggle;
                        btNew.Text = wavelength.ToString();
                        // The button index and the insert position follow the order of the
                        // wavelength list.
                        btNew.Index = i;
                        btNew.Tag = wavelength;
                        btNew.CheckState = false;

                        m_ToolBarNotchLines.Buttons.Insert(i, btNew);
                        i++;
                    }

                    // Each button gets 37 pixels of width, so five wavelengths give a 185-by-37
                    // toolbar.
                    m_ToolBarNotchLines.Size = new System.Drawing.Size(m_ToolBarNotchLines.Buttons.Count * 37, 37);
                    m_ToolBarNotchLines.Columns = 7;
                    m_ToolBarNotchLines.Rows = 1;

                    ResizeControls();
                }

            }
            catch (Exception e)
            {
                // On failure the error is traced and a message box is shown, and the toolbar keeps
                // whatever state it had reached.
                DebugSystem.Trace(e.ToString());
                System.Console.WriteLine("Exception :" + e.Message);
                RALVONOMessageBox.Show("Can't initialize toolbar for Notch line selection.");

                return;
            }
        }
        #endregion init
        
        #region Resize

        private void ResizeControls()
        {
            // Centres the toolbar horizontally at y = 30 and gives it 37 pixels of height per row.
            m_ToolBarNotchLines.Location = new System.Drawing.Point((Width - m_ToolBarNotchLines.Width) / 2, 30);
            m_ToolBarNotchLines.Size = new System.Drawing.Size(m_ToolBarNotchLines.Size.Width, m_ToolBarNotchLines.Rows * 37);
            m_Rows = m_ToolBarNotchLines.Rows;
            // Only when the panel is maximized does its height follow the toolbar bottom plus 10;
            // one row at y = 30 gives a bottom of 67 and a panel height of 77.
            // SendSizeChangedEvent is then called.
            if ((Height != m_ToolBarNotchLines.Bottom + 10) && (PanelState == ControlPanelState.Maximized))
            {
                    Height = m_ToolBarNotchLines.Bottom + 10;
                    SendSizeChangedEvent();
            }
        }

        #endregion Resize     
        
	}
}
