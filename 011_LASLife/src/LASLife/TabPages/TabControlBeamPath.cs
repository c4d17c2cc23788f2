/*
 * Hosts the beam path settings panel that fits the current data source and system type in a tab
 * control, and switches the hardware between confocal and STED when the user picks a tab. A
 * subject observer drives the control. Changes to STED state, active sequence, data source,
 * monitor layout and other registered entries call methods that select a tab, move the settings
 * panel onto a page, or rebuild the tab list and captions. The constructor registers the observer
 * and then builds the controls. SetSystemBeamPathPage is the common path that places the panel and
 * then calls UpdateTabPages. In the one-monitor layout that same path moves the panel to a setup
 * page registered in the GUIManager.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LASLife.GUI;
using LASLife.Modules;
using VelmeTro;
using VelmeTro.General;
using VelmeTro.GUI;
using MacroInterface;
using ResLibrary;
using SoftwarePatterns;
using BRABETIX;
using HWServerConnection;
using GUISubject;
using RALVONOTools;

namespace LASLife.TabPages
{
    #region class TabControlBeamPath
    /// <summary>
    /// Tab page 0 holds the confocal, light path or FLIM beam path panel, and tab page 1 holds the
    /// STED page, which is present only in confocal mode with STED capability.
    /// </summary>
    public class TabControlBeamPath : TabControlSequenceDependent
    {
        #region constants

        /// <summary>
        /// The values match the tab positions that UpdateTabPages assigns, and they are stored in
        /// each page's Tag so the tab-switch handler can tell which mode was clicked.
        /// </summary>
        public enum EBeamPathID
        {
            eConfocal = 0,
            eSted
        }
        #endregion constants

        #region members

        /// <summary>
        /// Backing field of the lazily created Instance.
        /// </summary>
        static TabControlBeamPath m_Instance;
        /// <summary>
        /// When true, this control and the panels it creates register with the GUIManager, and
        /// Dispose unregisters this control again.
        /// </summary>
        bool m_bRegisterAtGUIManager;//registerentry at GUIManager
        RALVONOTabControl m_TabControl = null;
        RALVONOTabPage m_TabPageBeamPath = null;
        RALVONOTabPage m_TabPageSted = null;
        /// <summary>
        /// Only one of these panels is shown at a time. GetCurrentSettingsPanel picks it, and each
        /// stays null when the matching capability (confocal or camera) was missing at
        /// construction.
        /// </summary>
        SrollablePanelBeamPathSettings BeamPathSettings;
        SrollablePanelBeamPathSettingsQuasar BeamPathSettingsQuasar;
        ModuleFluorochromeWF LightPathSettings;

        /// <summary>
        /// Its UpdateEvent drives OnUpdateObserver, and HasEntryChanged tells which registered
        /// entries caused a given update.
        /// </summary>
        protected SoftwarePatterns.IObserver m_Observer;
        /// <summary>
        /// Becomes "Registered" only when the constructor registers at the GUIManager.
        /// </summary>
        public string PrivateName = "Unregistered";

        /// <summary>
        /// Right and bottom margins that ResizeTabControl keeps between the tab control and this
        /// control's edges.
        /// </summary>
        int m_XOffset = 8;
        int m_YOffset = 8;

        #endregion members


        #region ctor
        /// <summary>
        /// The shared instance is built with registration off, so it never registers at the
        /// GUIManager, and its Dispose never unregisters it.
        /// </summary>
        public static TabControlBeamPath Instance
        {
            get
            {
                if (m_Instance == null)
                    m_Instance = new TabControlBeamPath(false);
                return m_Instance;
            }
        }

        /// <summary>
        /// The observer is created and subscribed before InitModule and CreateControls build the
        /// tab control that OnUpdateObserver works on.
        /// </summary>
        public TabControlBeamPath(bool bRegister)
        {
            Text = this.ToString();
            m_bRegisterAtGUIManager = bRegister;
            m_Observer = SubjectManager.CreateObserver("TabControlBeamPath");

            if (bRegister)
            {
                GUIManager.Instance().RegisterGUIElement(this);
                PrivateName = "Registered";
            }
           
            m_Observer.UpdateEvent += OnUpdateObserver;

            // Each Register call adds an entry whose change raises UpdateEvent. Entries with no
            // branch of their own in OnUpdateObserver reach only its final check.
            m_Observer.Register(GUISubjectNode.Instance.Sequences); // update when sequences changes						
            m_Observer.Register(GUISubjectNode.Instance.ActiveSequenceIndex); // to know if a sequence is selected
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType);
            m_Observer.Register(GUISubjectNode.Instance.SecondMonitorSystem);
            m_Observer.Register(GUISubjectNode.Instance.IsOneMonitorSolution);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode);

            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.STEDDefinition.IsSTEDActive);
            m_Observer.Register(GUISubjectNode.Instance.IsFCSwizard);

            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.WellPlateScreening.IsWellPlateScreeningActive);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FLIM.CurrentFLIMStep);
            m_Observer.Register(GUISubjectNode.Instance.IsWhiteLaserActive);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.IsNoneHWMode);

            InitModule();
            CreateControls();
        }
        #endregion ctor

        #region destruction

        /// <summary>
        /// The observer is disposed even on finalizer-driven calls. GUIManager unregistration
        /// happens only on an explicit dispose of a registered instance.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (m_Observer != null)
                m_Observer.Dispose();
            if (disposing && m_bRegisterAtGUIManager)
                GUIManager.Instance().UnRegisterGUIElement(this);
            base.Dispose(disposing);
        }
        #endregion destruction

        #region overwrites

        /// <summary>
        /// Keeps the tab control sized to the client area minus the offsets after every resize.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            ResizeTabControl();
        }
        #endregion overwrites

        #region methods

        #region initialamization

        /// <summary>
        /// The checks are independent, so one update can run several branches. When IsSTEDActive
        /// flips to true, tab 1 is selected, and when it flips to false, tab 0 is selected. When
        /// the active sequence changes, the tab index follows it. When the data source changes, the
        /// selection and page are rebuilt. When either monitor entry changes, the panels are
        /// rearranged. SetSystemBeamPathPage runs on every update in which IsWhiteLaserActive is
        /// not among the changed entries.
        /// </summary>
        private void OnUpdateObserver(object sender, EventArgs e)
        {
            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.STEDDefinition.IsSTEDActive))
            {
                if (HWServerConnection.ServerStateNode_Root.Instance.Confocal.STEDDefinition.IsSTEDActive.Value)
                {
                    m_TabControl.SelectedIndex = 1;//Sted
                }
                else
                {
                    m_TabControl.SelectedIndex = 0;//confocal
                }
            }
            if (m_Observer.HasEntryChanged(GUISubjectNode.Instance.ActiveSequenceIndex))
            {
                SetActiveTabPageIndex();
            }
           
            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType))
            {
                InitTabPageSelection();
            }

            if ((m_Observer.HasEntryChanged(GUISubjectNode.Instance.SecondMonitorSystem)) || (m_Observer.HasEntryChanged(GUISubjectNode.Instance.IsOneMonitorSolution)))
                SetOneMonitorSolution();

            if (!m_Observer.HasEntryChanged(GUISubjectNode.Instance.IsWhiteLaserActive))
                SetSystemBeamPathPage();
        }
        /// <summary>
        /// The order matters. The tab control and its pages must exist before SetSystemBeamPathPage
        /// places a panel and rebuilds the tabs, and InitTabPageSelection then selects by STED
        /// state and places the panel again.
        /// </summary>
        protected void CreateControls()
        {
            CreateTabControl();
            CreateBeamPathPages();
            SetSystemBeamPathPage();
            InitTabPageSelection();
        }
        /// <summary>
        /// The pages are only created here. UpdateTabPages adds them to the tab control later,
        /// depending on data source and STED capability.
        /// </summary>
        protected void CreateTabControl()
        {
            m_TabControl = new RALVONOTabControl();
            m_TabPageBeamPath = new RALVONOTabPage();
            m_TabPageSted = new RALVONOTabPage();
            // The tags are read back as EBeamPathID in the SelectedIndexChanging handler to decide
            // which STED state to request.
            m_TabPageBeamPath.Tag = EBeamPathID.eConfocal;
            m_TabPageSted.Tag = EBeamPathID.eSted;
            m_TabControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            // The initial size applies until the first resize, when ResizeTabControl sets it from
            // Width, Height and the offsets.
            m_TabControl.Location = new Point(8, 12);
            m_TabControl.Name = "m_TabControl";
            m_TabControl.Size = new Size(776, 716);
            m_TabControl.Font = FontHelper.GetUnivers57Font(8, System.Drawing.FontStyle.Bold);
            // SelectedIndexChanging carries CancelEventArgs, which the handler uses to veto a tab
            // switch.
            m_TabControl.SelectedIndexChanging += new EventHandler(m_TabControl_SelectedIndexChanging);
            // m_TabPageBeamPath
            m_TabPageBeamPath.Name = "m_TabPageBeamPath";
            // m_TabPageSted
            m_TabPageSted.Name = "m_TabPageSted";
            Controls.Add(m_TabControl);
        }
        /// <summary>
        /// Each panel receives the same registration flag as this control. A system that can do
        /// neither confocal nor camera work leaves all three panel fields null.
        /// </summary>
        protected void CreateBeamPathPages()
        {
            if (HWServerConnection.ServerStateNode_Root.Instance.Confocal.CanDoConfocal.Value)
            {
                BeamPathSettingsQuasar = new SrollablePanelBeamPathSettingsQuasar(m_bRegisterAtGUIManager);
                BeamPathSettingsQuasar.Dock = DockStyle.Fill;
                BeamPathSettings = new SrollablePanelBeamPathSettings(m_bRegisterAtGUIManager);
                BeamPathSettings.Dock = DockStyle.Fill;
            }
            if (HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoCamera.Value)
            {
                LightPathSettings = new ModuleFluorochromeWF(m_bRegisterAtGUIManager);
                LightPathSettings.Dock = DockStyle.Fill;
            }
        }
        #endregion

        /// <summary>
        /// A switch is vetoed while ScanState is nonzero. Otherwise the handler asks the hardware
        /// for the STED state that matches the clicked tab's tag. It lets the switch proceed only
        /// when the state reported afterwards equals the request. Drawing is resumed here only when
        /// the switch is cancelled, and a successful switch leaves it suspended.
        /// </summary>
        void m_TabControl_SelectedIndexChanging(object sender, EventArgs e)
        {
            CancelEventArgs cea = e as CancelEventArgs;
            // Any nonzero ScanState counts as scanning. For example, a value of 0 allows the
            // switch and a value of 1 vetoes it.
            cea.Cancel = !(ServerStateNode_Root.Instance.Acquire.ScanState.Value == 0);
            if (cea.Cancel)
            {
                RALVONOMessageBox.Show("Can't switch while scanning", ResObj.Instance.GetString("ID_ServerInterface_MsgBox_HWServerUpdateError"));
            }
            else
            {
                try
                {
                    RALVONOTools.ControlHelper.SuspendDrawing(this);
                    // ClickedTab is the tab the user clicked, not the currently selected one.
                    TabPage tp = m_TabControl.ClickedTab;

                    bool bIsSted = ((EBeamPathID)tp.Tag) == EBeamPathID.eSted;
                    // The requested state is true only for the tab tagged eSted, so picking tab 0
                    // requests STED off.
                    bool bSTEDActive = ActivateSTED(((EBeamPathID)tp.Tag) == EBeamPathID.eSted);  //switch system
                    // If the hardware did not reach the requested state within the wait in
                    // ActivateSTED, the tab stays where it was.
                    if ((tp == null) || (bIsSted != bSTEDActive))
                    {
                        cea.Cancel = true;
                        RALVONOTools.ControlHelper.ResumeDrawing(this);
                    }

                }
                catch (Exception ex)
                {
                    // Any exception while switching keeps the current tab and writes the exception
                    // to a DebugTracer.
                    cea.Cancel = true;
                    RALVONOTools.ControlHelper.ResumeDrawing(this);
                    DebugTracer dbg = new DebugTracer();
                    dbg.Write(ex);
                    dbg.Trace();
                }
            }
        }
        /// <summary>
        /// Sends the activate command only on STED-capable systems, with 1 to switch on and 0 to
        /// switch off. It returns the IsSTEDActive value read after the synchronous wait. Systems
        /// without STED skip the command and return true.
        /// </summary>
        bool ActivateSTED(bool bActivate)
        {
            if (HWServerConnection.ServerStateNode_Root.Instance.Confocal.STEDDefinition.CanDoSTED.Value)
            {
                CommandScanner_ActivateSTED cmd = new CommandScanner_ActivateSTED();
                uint uActivate = (uint)(bActivate ? 1 : 0);
                cmd.Activate = uActivate;
                // Blocks for up to 1000 ms until IsSTEDActive reflects the command. The STED state
                // then reported is what the caller compares with the requested state.
                LMSCommand.DoSync(cmd, HWServerConnection.ServerStateNode_Root.Instance.Confocal.STEDDefinition.IsSTEDActive, 1000);
                return HWServerConnection.ServerStateNode_Root.Instance.Confocal.STEDDefinition.IsSTEDActive.Value;
            }
            return true;
        }
        protected void InitModule()
        {
            this.Name = "TabControlBeamPath";
        }
        /// <summary>
        /// Only STED-capable systems get a tab chosen here, with index 1 when STED is active and 0
        /// otherwise. The panel and tab list are then refreshed for the current data source.
        /// </summary>
        void InitTabPageSelection()
        {
            bool bSted = HWServerConnection.ServerStateNode_Root.Instance.Confocal.STEDDefinition.CanDoSTED.Value;
            bool bSTEDActive = HWServerConnection.ServerStateNode_Root.Instance.Confocal.STEDDefinition.IsSTEDActive.Value;
            bool bIsShutter = GUISubject.Helper.ShutterHelper.CanDoShutter(ELightSourceQualifier.eWHITELASER);
            bool bIsWhiteLaser = GUISubjectNode.Instance.IsWhiteLaserActive.Value;

            if (bSted)
            {
                if (bSTEDActive)
                {
                    m_TabControl.SelectedIndex = 1;
                }
                else
                {
                    m_TabControl.SelectedIndex = 0;
                }
            }
            SetSystemBeamPathPage();
        }
        /// <summary>
        /// The choice depends on the data source and system type. Confocal on SP8 or SP5 gives the
        /// Quasar panel, and confocal on any other system gives the standard beam path panel. The
        /// camera source gives the light path panel. Any other source gives null. A panel that was
        /// never created is also returned as null.
        /// </summary>
        RALVONOScrollPanel GetCurrentSettingsPanel()
        {
            ESystemType sysType = ((ESystemType)HWServerConnection.ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentSystemType.Value);
            EDataSource dataSource = ((EDataSource)HWServerConnection.ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType.Value);

            switch (dataSource)
            {
                case EDataSource.eDataSourceConfocal:
                    if (sysType == ESystemType.eSP8 || sysType == ESystemType.eSP5)
                        return BeamPathSettingsQuasar;
                    else
                        return BeamPathSettings;
                case EDataSource.eDataSourceCamera:
                    return LightPathSettings;
                default:
                    return null;
            }
        }
        /// <summary>
        /// Puts the current settings panel on the selected page, or on the beam path page when no
        /// tab is selected, and then rebuilds the tab list. Drawing is resumed on every exit,
        /// including the exception path. This also ends a suspension that the tab-switch handler
        /// leaves open after an allowed switch.
        /// </summary>
        protected void SetSystemBeamPathPage()
        {
            try
            {
                uint uSys = HWServerConnection.ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentSystemType.Value;
                uint dataSourceType = HWServerConnection.ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType.Value;

                RALVONOScrollPanel panel = GetCurrentSettingsPanel();
                RALVONOTabPage page = m_TabControl.SelectedTab as RALVONOTabPage;
                if (page  == null)
                    page = m_TabPageBeamPath;

                // In the one-monitor layout the viewer covers this control, and the main window's
                // confocal settings panel (or widefield light path) shows on the Setup page of the
                // acquire tabs.
                Control setup = GUIManager.Instance().GetRegisteredControl(panel != null && panel == LightPathSettings ? "TabPageSetupWF" : "TabPageSetup");
                // The panel moves to the setup page only in the registered one-monitor layout, and
                // only for the standard beam path or light path panel. The Quasar panel always
                // stays in this control. Returning here skips UpdateTabPages, so the tab list and
                // captions are not rebuilt.
                if (m_bRegisterAtGUIManager && GUISubjectNode.Instance.IsOneMonitorSolution.Value && setup != null && panel != null && (panel == BeamPathSettings || panel == LightPathSettings))
                {
                    panel.Dock = DockStyle.Fill;
                    setup.Controls.Add(panel);
                    RALVONOTools.ControlHelper.ResumeDrawing(this);
                    return;
                }

                SuspendLayout();
                // When the page already shows this panel first, the method returns early and skips
                // the tab rebuild. Otherwise the page's old contents are removed without being
                // disposed.
                if (page.Controls.Count >= 1)
                {
                    if (page.Controls[0] == panel)
                    {
                        RALVONOTools.ControlHelper.ResumeDrawing(this);
                        ResumeLayout(false);
                        return;
                    }
                    else
                    {
                        page.Controls.Clear();
                    }
                }                
                // In WinForms, adding a control that already has a parent takes it out of that
                // parent. A panel previously moved to the setup page therefore returns here.
                page.Controls.Add(panel);
               
                // Runs only after the page contents actually change, so the tabs and captions
                // match the new data source and STED capability.
                UpdateTabPages();
                ResumeLayout(false);
                RALVONOTools.ControlHelper.ResumeDrawing(this);
            }
            catch (Exception ex)
            {
                RALVONOTools.ControlHelper.ResumeDrawing(this);
                DebugTracer dbg = new DebugTracer();
                dbg.Write(ex);
                dbg.Trace();
            }
        }
        /// <summary>
        /// With a collection, this returns its RALVONOTabPage entries in their current order and
        /// skips other controls. With null, it builds from the current state the list
        /// UpdateTabPages would show: the beam path page, plus the STED page in confocal mode with
        /// STED capability.
        /// </summary>
        List<RALVONOTabPage> GetTabPageCollection(Control.ControlCollection controlCollection)
        {
            List<RALVONOTabPage> ret = new List<RALVONOTabPage>();
            RALVONOTabPage tabPage;
            if (controlCollection != null)
            {
                foreach (Control control in controlCollection)
                {
                    tabPage = control as RALVONOTabPage;
                    if (tabPage != null) ret.Add(tabPage);
                }
            }
            else
            {
                EDataSource dataSource = ((EDataSource)HWServerConnection.ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType.Value);
                bool bSted = HWServerConnection.ServerStateNode_Root.Instance.Confocal.STEDDefinition.CanDoSTED.Value;

                ret.Add(m_TabPageBeamPath);
                if ((dataSource == EDataSource.eDataSourceConfocal))  //Confocal Mode
                {
                    if (bSted)
                        ret.Add(m_TabPageSted);
                }
            }
            return ret;
        }

        /// <summary>
        /// Rebuilds the tab list from scratch, placing the beam path page at position 0 and, in
        /// confocal mode with STED capability, the STED page at position 1. These positions match
        /// the EBeamPathID values. Tab 1 is selected when STED is active, and the captions are then
        /// refreshed.
        /// </summary>
        void UpdateTabPages()
        {
            int iSelectedIndex = m_TabControl.SelectedIndex;
            // Clearing the controls removes both pages so that the STED page disappears when the
            // data source or capability no longer allows it.
            m_TabControl.Controls.Clear();
            EDataSource dataSource = ((EDataSource)HWServerConnection.ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType.Value);
            bool bSted = HWServerConnection.ServerStateNode_Root.Instance.Confocal.STEDDefinition.CanDoSTED.Value;

            m_TabControl.Controls.Add(m_TabPageBeamPath);
            m_TabControl.Controls.SetChildIndex(m_TabPageBeamPath, 0);
            if ((dataSource == EDataSource.eDataSourceConfocal))  //Confocal Mode
            {
                if (bSted)
                {
                    m_TabControl.Controls.Add(m_TabPageSted);
                    m_TabControl.Controls.SetChildIndex(m_TabPageSted, 1);
                    bool bSTEDActive = HWServerConnection.ServerStateNode_Root.Instance.Confocal.STEDDefinition.IsSTEDActive.Value;
                    if (bSTEDActive)
                        m_TabControl.SelectedIndex = 1;
                }
            }
            SetTabPageCaption();
        }
        /// <summary>
        /// The control moves only when RemoveFrom currently holds it, and otherwise the method
        /// returns false without changes. It is not added a second time when AddTo already contains
        /// it.
        /// </summary>
        bool Reparent(Control.ControlCollection RemoveFrom, Control.ControlCollection AddTo, Control control)
        {
            if (RemoveFrom.Contains(control))
            {
                SuspendLayout();
                RemoveFrom.Remove(control);
                if (!AddTo.Contains(control))
                    AddTo.Add(control);
                ResumeLayout();
                return true;
            }
            return false;
        }


        #region GUIElement

        #region properties

        /// <summary>
        /// Get/Set the text in the BeamPath Tab.
        /// </summary>
        public string BeamPathCaption
        {
            get { return m_TabPageBeamPath.Text; }
            set { m_TabPageBeamPath.Text = value; }
        }
        /// <summary>
        /// Setting the index also re-places the settings panel on the newly selected page.
        /// </summary>
        public int SelectedIndex
        {
            get { return m_TabControl.SelectedIndex; }
            set
            {
                m_TabControl.SelectedIndex = value;
                SetSystemBeamPathPage();
            }
        }
        /// <summary>
        /// Moving the tab control also recomputes its size, so its right and bottom edges keep the
        /// configured offsets.
        /// </summary>
        public Point TabLocation
        {
            get { return m_TabControl.Location; }
            set
            {
                m_TabControl.Location = value;
                ResizeTabControl();
            }
        }
        /// <summary>
        /// Each offset change resizes immediately. For example, with Width 800 and Location.X 8, an
        /// XOffset of 8 gives a width of 784.
        /// </summary>
        public int XOffset
        {
            get { return m_XOffset; }
            set
            {
                m_XOffset = value;
                ResizeTabControl();
            }
        }
        public int YOffset
        {
            get { return m_YOffset; }
            set
            {
                m_YOffset = value;
                ResizeTabControl();
            }
        }
        #endregion properties

        #region methods

        /// <summary>
        /// The active sequence index is used directly as the tab index, so index 0 selects the beam
        /// path tab and index 1 selects the STED tab.
        /// </summary>
        protected void SetActiveTabPageIndex()
        {
            int iActiveTabPageIndex = (int)GUISubjectNode.Instance.ActiveSequenceIndex.Value;
            m_TabControl.SelectedIndex = iActiveTabPageIndex;
        }
        /// <summary>
        /// Later assignments overwrite earlier ones. In camera mode, the resource caption for the
        /// light path is used. In confocal mode, the beam path caption is used, replaced by the
        /// FLIM caption when ATLMode is 29 and the FLIM step is not 2. With STED capability, both
        /// are replaced by "CONFOCAL", and the second tab gets "STED".
        /// </summary>
        private void SetTabPageCaption()
        {
            bool bSted = HWServerConnection.ServerStateNode_Root.Instance.Confocal.STEDDefinition.CanDoSTED.Value;
            bool bIsShutter = GUISubject.Helper.ShutterHelper.CanDoShutter(ELightSourceQualifier.eWHITELASER);
            if (m_TabPageBeamPath != null)
            {
                EDataSource dataSource = (EDataSource) HWServerConnection.ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType.Value;
                if ((dataSource == EDataSource.eDataSourceCamera))
                {
                    m_TabPageBeamPath.Text = ResObj.Instance.GetString("ID_TabControlBeamPath_LightPath");
                }
                if ((dataSource == EDataSource.eDataSourceConfocal))
                {
                    m_TabPageBeamPath.Text = ResObj.Instance.GetString("ID_TabControlBeamPath_BeamPath");
                    if ((HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Value == 29) && HWServerConnection.ServerStateNode_Root.Instance.Acquire.FLIM.CurrentFLIMStep.Value != 2)
                    m_TabPageBeamPath.Text = "FLIM Beam Path Settings";

                    if (bSted)
                    {
                        m_TabPageBeamPath.Text = "CONFOCAL";
                        m_TabPageSted.Text = "STED";
                    }
                }
            }
        }

        /// <summary>
        /// The width and height are the client size minus the tab control's origin and the offsets.
        /// For example, Width 800, Height 740, Location (8, 12) and both offsets 8 give a size of
        /// 784 by 720.
        /// </summary>
        protected void ResizeTabControl()
        {
            m_TabControl.Size = new Size(Width - (m_TabControl.Location.X + m_XOffset), Height - (m_TabControl.Location.Y + m_YOffset));
        }
        /// <summary>
        /// The panels are looked up by their GUIManager registration names, so the lookups find
        /// only panels created with registration on. The beam path page is emptied first. A lookup
        /// that returns null in the two-monitor branch ends the method and leaves the page empty.
        /// </summary>
        protected void SetOneMonitorSolution()
        {
            bool bOneMonitorSystem = GUISubjectNode.Instance.IsOneMonitorSolution.Value;
            bool bSecondMonitorSystem = GUISubjectNode.Instance.SecondMonitorSystem.Value;

            Control fluorochromeControl = GUIManager.Instance().GetRegisteredControl("ModuleFluorochromeWF");
            Control beamPathSettingsPanel = GUIManager.Instance().GetRegisteredControl("SrollablePanelBeamPathSettings");
            Control beamPathSettingsQuasarPanel = GUIManager.Instance().GetRegisteredControl("SrollablePanelBeamPathSettingsQuasar");
            Control beamPathSettingsQuasarModule = GUIManager.Instance().GetRegisteredControl("ModuleBeamPathSettingsQuasar");

            EDataSource dataSourceType = (EDataSource)HWServerConnection.ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType.Value;
            ESystemType systype = (ESystemType)HWServerConnection.ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentSystemType.Value;

            m_TabPageBeamPath.Controls.Clear();
            // The two-monitor branch requires a non-one-monitor layout with a second monitor. It
            // fills the page with the control for the current source, and for SP8 or SP5 it first
            // puts the Quasar module into its scroll panel when it is missing there.
            if (!bOneMonitorSystem && bSecondMonitorSystem)
            {
                if (dataSourceType == EDataSource.eDataSourceCamera)
                {
                    if (fluorochromeControl == null)
                        return;

                    m_TabPageBeamPath.Controls.Add(fluorochromeControl);
                }
                    
                if (dataSourceType == EDataSource.eDataSourceConfocal)
                {
                    if (systype == ESystemType.eSP8 || systype == ESystemType.eSP5)
                    {
                        if (beamPathSettingsQuasarModule == null || beamPathSettingsQuasarPanel == null) return;
                        // This checks the panel's direct children and then the scroll panel's own
                        // Contains before adding, so the module is not added twice.
                        if (!beamPathSettingsQuasarPanel.Controls.Contains(beamPathSettingsQuasarModule))
                        {
                            RALVONOScrollPanel panel = beamPathSettingsQuasarPanel as RALVONOScrollPanel; 
                            if ((panel != null) && (!panel.Contains(beamPathSettingsQuasarModule)))
                                panel.AddControl(beamPathSettingsQuasarModule);
                        }
                        m_TabPageBeamPath.Controls.Add(beamPathSettingsQuasarPanel);
                    }
                    else
                    {
                        if (beamPathSettingsPanel == null)
                            return;
                        if (!m_TabPageBeamPath.Controls.Contains(beamPathSettingsPanel))
                        {
                            beamPathSettingsPanel.Dock = DockStyle.Fill;
                            m_TabPageBeamPath.Controls.Add(beamPathSettingsPanel);
                        }
                    }
                }
            }
            else
            {
                // In every other layout, the Quasar module is taken out of its scroll panel, and
                // the beam path page stays empty.
                if ((beamPathSettingsQuasarModule != null) && (beamPathSettingsQuasarPanel != null))
                {
                    RALVONOScrollPanel panel = beamPathSettingsQuasarPanel as RALVONOScrollPanel; 
                    if((panel != null) && (panel.Contains(beamPathSettingsQuasarModule)))
                        panel.RemoveControl(beamPathSettingsQuasarModule);
                }
             
            }
        }
        #endregion methods

        #endregion GUIElement

        #endregion methods
    }
    #endregion class TabControlBeamPath
}
