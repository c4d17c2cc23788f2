/*
 * Builds and lays out the wide-field acquisition tab as a vertical stack of module panels; which
 * panels appear, their order and their spacing follow a configured list of scan modes,
 * hardware-server flags and any panels injected from outside. The constructor creates every panel
 * once and then subscribes an observer to GUI and server state nodes. Observer updates, module
 * height changes, injections and some resizes all lead to UpdateModules, which reorders the
 * children, decides which are shown and stacks them 8 pixels apart. OnUpdateObserver repeats that
 * layout until CheckSpace finds even gaps. The module fields, InjectedPanels and the Controls
 * collection are the state all methods share.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

using VelmeTro.GUI;
using LASLife;

using BRABETIX;

using LASLife.Modules;
using LASLife.GUI;
using HWServerConnection;
using GUISubject;
using SoftwarePatterns;

namespace LASLife.TabPages
{
    /// <summary>
    /// Summary description for TabPageAcquisitionWF.
    /// </summary>
    public class TabPageAcquisitionWF : VelmeTro.GUI.RALVONOControlPanelContainer
    {

        /// <summary>
        /// Receives change notifications from the subjects registered in the constructor and routes
        /// them to OnUpdateObserver; it is disposed in Dispose.
        /// </summary>
        private IObserver m_Observer;

        // Controls declaration, instantiation and initialization
        #region Controls declaration, instantiation and initialization

  
        private ModuleAcquisitionModeWF         m_ModuleAcquisitionModeWF;
        private ModuleImageWF                   m_ModuleImageWF;
        private ModuleTScan                     m_ModuleTScan;
        private ModuleZScan                     m_ModuleZScan;
        private ModuleStageMarkandFind          m_ModulStageMarkFind;
        private ModuleStageTileScan             m_ModuleStageTileScan;
        private ModuleTIRF                      m_ModuleTIRF;
        private ModuleAutoFocus                 m_ModuleAutoFocus;
        private ModuleAutoFocusHS               m_ModuleAutoFocusHS;
        private ModuleLoadSaveWizard            m_ModuleLoadSave;
        /// <summary>
        /// The illumination panel is listed for layout only when the camera reports FREE
        /// illumination support (see AddIlluminationPanalToList); otherwise UpdateModules finds no
        /// entry for it and hides it.
        /// </summary>
        private ModuleIlluminationWF            m_ModuleIlluminationWF = null;
        /// <summary>
        /// Exposes the image panel; UpdateModules also uses this panel as the anchor after which
        /// the illumination entry and injected panels are placed.
        /// </summary>
        public ModuleImageWF ModuleImageWF 
        {
            get 
            {
                return m_ModuleImageWF;
            }
	    }
        #endregion Controls declaration, instantiation and initialization

        
        /// <summary>
        /// Panels added through InjectPanel; each is kept as a direct child and, on every
        /// UpdateModules, slotted directly after the image panel when that panel is shown.
        /// </summary>
        protected System.Collections.Generic.List<LMSControlPanel> InjectedPanels = new System.Collections.Generic.List<LMSControlPanel>();


        //#################################################################################################################################################
        public TabPageAcquisitionWF()
        {
            Name = "TabPageAcquisitionWF";
            Dock = DockStyle.Fill;

            // Registered with GUIManager here and unregistered in Dispose only when disposing is
            // true.
            GUIManager.Instance().RegisterGUIElement(this);
            AutomaticCollapsing = true;

            // Controls instantiation and initialization
            CreateModules();
            // The observer is created after CreateModules because every update, including the
            // UpdateModules call at the end, reads the module fields and finds children by name.
            m_Observer = SubjectManager.CreateObserver("TabPageAcquisition");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(this.OnUpdateObserver);

            // GUI-side subjects: the configured mode list, the two product flags used for TIRF and
            // the list of unavailable modules, all read by UpdateModules.
            m_Observer.Register(GUISubjectNode.Instance.AquisitionModeWF);
            m_Observer.Register(GUISubjectNode.Instance.IsProductCodeELF);
            m_Observer.Register( GUISubjectNode.Instance.IsAF6000EWithoutLicense);
            m_Observer.Register( GUISubjectNode.Instance.NotAvailableModules);

            // Server-side subjects for series-scan autofocus, the current GIST step and FREE
            // illumination; a change to any of them runs OnUpdateObserver.
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.CanDoSeriesScanAutofocus);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.IsSeriesScanAutofocusActive);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.GIST.CurrentGISTStep);

            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Camera.IsFREEIlluminationSupported);

            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoFREEIllumination);

            // Initial layout, using the state of every subject as it stands at construction.
            UpdateModules();
        }
        //#################################################################################################################################################
        protected override void Dispose(bool disposing)
        {
            // The observer is disposed whether disposing is true or false; only the GUIManager
            // unregistration is limited to disposing.
            if (m_Observer != null)
            {
                m_Observer.Dispose();
            }
            if (disposing)
            {
                GUIManager.Instance().UnRegisterGUIElement(this);
            }
            base.Dispose(disposing);
        }

        #region Subject/Observer Handling
        /// <summary>
        /// Runs UpdateModules at least once, then again while CheckSpace reports an uneven gap,
        /// capped at one pass per child control, so with eleven children and none injected at most
        /// eleven passes run. A repeat can change the result: after one pass the panels that had
        /// been hidden are Visible, so they are no longer moved to the bottom and take their
        /// configured place.
        /// </summary>
        private void OnUpdateObserver(object sender, System.EventArgs e)
        {
            int index = 0;
            do
            {
                UpdateModules();
                index++;
            }
            while (!CheckSpace() && index < this.Controls.Count);
        }
        #endregion Subject/Observer Handling

        #region resizing variables
        /// <summary>
        /// Raised by panels whose height changed. AutomaticCollapsing stays false through
        /// ResizeModules, including the UpdateModules it calls, and is set back to true before the
        /// sender is expanded and passed to UpdateAutoCollapsing.
        /// </summary>
        private void OnModuleHeightChanged(object sender, System.EventArgs e)
        {
            AutomaticCollapsing = false;
            ResizeModules();
            AutomaticCollapsing = true;
            if (sender is LMSControlPanel)
            {
                LMSControlPanel cp = (LMSControlPanel)sender;
                cp.Expand();
                UpdateAutoCollapsing(cp);
            }
        }

        /// <summary>
        /// Re-stacks only when the page has no form yet or its form is maximized; in any other
        /// window state a resize leaves the positions as they are.
        /// </summary>
        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);
            Form parentForm = FindForm();
            if (parentForm == null)
            {
                ResizeModules();
            }
            if( parentForm != null )
            {
                if( parentForm.WindowState == FormWindowState.Maximized )
                {
                    ResizeModules();
                }
            }
        }

        /// <summary>
        /// The autofocus panel follows the page's own visibility whenever the configured list has a
        /// ModuleAutoFocus entry, checked or not; the layout is then rebuilt only if CheckLocations
        /// from the base class returns false.
        /// </summary>
        protected override void OnVisibleChanged(System.EventArgs e)
        {
            base.OnVisibleChanged(e);
            // The cast requires the subject to hold an ArrayList whose elements are
            // ScanModeParameter; any other element type throws InvalidCastException in the
            // foreach.
            ArrayList UIList = (ArrayList)GUISubjectNode.Instance.AquisitionModeWF.Get();
            foreach (ScanModeParameter mode in UIList)
            {
                switch(mode.ModuleID)
                {
                    case ("ModuleAutoFocus"):
                        m_ModuleAutoFocus.Visible = this.Visible;
                        break;
                }
            }
            
            if (!CheckLocations())
            {
                UpdateModules();
            }
        }
        #endregion resizing variables

        #region Controls Creation Member
        /// <summary>
        /// Creates the eleven panels once, each anchored left, right and top at x = 8 with width
        /// Width - 16, which leaves an 8 pixel margin on both sides, and each stacked 8 pixels
        /// below its predecessor. Only the acquisition-mode and image panels start visible;
        /// UpdateModules decides the rest.
        /// </summary>
        protected void CreateModules()
        {
            m_ModuleAcquisitionModeWF                        = new ModuleAcquisitionModeWF();
            m_ModuleAcquisitionModeWF.Anchor                 = AnchorStyles.Right | AnchorStyles.Left | AnchorStyles.Top;
            m_ModuleAcquisitionModeWF.Location               = new Point(8, 8);
            // Example: a page 300 wide gives a panel 284 wide from x = 8 to 292; this panel's
            // bottom is 8 + 75 = 83, so the next one starts at 91.
            m_ModuleAcquisitionModeWF.Size                   = new Size(this.Width - 16, 75);
            m_ModuleAcquisitionModeWF.Floating               = false;
            m_ModuleAcquisitionModeWF.Visible                = true;
            m_ModuleAcquisitionModeWF.PanelStyle             = ControlPanelStyle.Normal;

            m_ModuleImageWF                                 = new ModuleImageWF();
            m_ModuleImageWF.Anchor                          = AnchorStyles.Right | AnchorStyles.Left | AnchorStyles.Top;
            m_ModuleImageWF.Location                        = new Point(8, m_ModuleAcquisitionModeWF.Bottom + 8);
            m_ModuleImageWF.Width                           = this.Width - 16;
            m_ModuleImageWF.Steps                           = 10;
            m_ModuleImageWF.PanelStyle                      = ControlPanelStyle.Normal;
            m_ModuleImageWF.Floating                        = false;
            m_ModuleImageWF.Visible                         = true;
            m_ModuleImageWF.HeightChanged                  += new EventHandler(this.OnModuleHeightChanged);

            m_ModuleIlluminationWF                          = new ModuleIlluminationWF();
            m_ModuleIlluminationWF.Anchor                   = AnchorStyles.Right | AnchorStyles.Left | AnchorStyles.Top;
            m_ModuleIlluminationWF.Location                 = new Point(8, m_ModuleImageWF.Bottom+8);
            m_ModuleIlluminationWF.Width                    = this.Width - 16;
            m_ModuleIlluminationWF.PanelStyle               = ControlPanelStyle.Normal;
            m_ModuleIlluminationWF.Floating                 = false;
            m_ModuleIlluminationWF.Visible                  = false;
            m_ModuleIlluminationWF.Steps                    = 10;
            m_ModuleIlluminationWF.HeightChanged           += new EventHandler(this.OnModuleHeightChanged);

            m_ModuleZScan                                   = new ModuleZScan();
            m_ModuleZScan.Anchor                            = AnchorStyles.Right | AnchorStyles.Left | AnchorStyles.Top;
            m_ModuleZScan.Location                          = new Point(8, m_ModuleIlluminationWF.Bottom + 8);
            m_ModuleZScan.Width                             = this.Width - 16;
            m_ModuleZScan.Steps                             = 20;
            m_ModuleZScan.PanelStyle                        = ControlPanelStyle.Normal;
            m_ModuleZScan.Floating                          = false;
            m_ModuleZScan.Visible                           = false;
            m_ModuleZScan.HeightChanged                    += new EventHandler(this.OnModuleHeightChanged);

            // No HeightChanged handler is attached to this panel or to the mark-and-find panel, so
            // their height changes trigger no re-stack.
            m_ModuleTScan                                   = new ModuleTScan();
            m_ModuleTScan.Anchor                            = AnchorStyles.Right | AnchorStyles.Left | AnchorStyles.Top;
            m_ModuleTScan.Location                          = new Point(8, m_ModuleZScan.Bottom + 8);
            m_ModuleTScan.Width                             = this.Width - 16;
            m_ModuleTScan.Steps                             = 5;
            m_ModuleTScan.PanelStyle                        = ControlPanelStyle.Normal;
            m_ModuleTScan.Floating                          = false;
            m_ModuleTScan.Visible                           = false;

            m_ModulStageMarkFind                            = new ModuleStageMarkandFind();
            m_ModulStageMarkFind.Anchor                     = AnchorStyles.Right | AnchorStyles.Left | AnchorStyles.Top;
            m_ModulStageMarkFind.Location                   = new Point(8, m_ModuleTScan.Bottom + 8);
            m_ModulStageMarkFind.Width                      = this.Width - 16;
            m_ModulStageMarkFind.Steps                      = 5;
            m_ModulStageMarkFind.PanelStyle                 = ControlPanelStyle.Normal;
            m_ModulStageMarkFind.Floating                   = false;
            m_ModulStageMarkFind.Visible                    = false;

            m_ModuleStageTileScan                           = new ModuleStageTileScan();
            m_ModuleStageTileScan.Anchor                    = AnchorStyles.Right | AnchorStyles.Left | AnchorStyles.Top;
            m_ModuleStageTileScan.Location                  = new Point(8, m_ModulStageMarkFind.Bottom + 8);
            m_ModuleStageTileScan.Size                      = new Size(this.Width - 16, 370);
            m_ModuleStageTileScan.Steps                     = 5;
            m_ModuleStageTileScan.PanelStyle                = ControlPanelStyle.Normal;
            m_ModuleStageTileScan.Floating                  = false;
            m_ModuleStageTileScan.Visible                   = false;

            m_ModuleTIRF                                    = new ModuleTIRF();
            m_ModuleTIRF.Anchor                             = AnchorStyles.Right | AnchorStyles.Left | AnchorStyles.Top;
            m_ModuleTIRF.Location                           = new Point(8, m_ModuleStageTileScan.Bottom+8);
            m_ModuleTIRF.Width                              = this.Width - 16;
            m_ModuleTIRF.PanelStyle                         = ControlPanelStyle.Normal;
            m_ModuleTIRF.Floating                           = false;
            m_ModuleTIRF.Visible                            = false;
            m_ModuleTIRF.Steps                              = 10;
            m_ModuleTIRF.HeightChanged                     += new EventHandler(this.OnModuleHeightChanged);

            m_ModuleAutoFocus                               = new ModuleAutoFocus();
            m_ModuleAutoFocus.Anchor                        = AnchorStyles.Right | AnchorStyles.Left | AnchorStyles.Top;
            m_ModuleAutoFocus.Location                      = new Point(8, m_ModuleTIRF.Bottom+8);
            m_ModuleAutoFocus.PanelStyle                    = ControlPanelStyle.Normal;
            m_ModuleAutoFocus.Width                         = this.Width-16;
            m_ModuleAutoFocus.Floating                      = false;
            m_ModuleAutoFocus.Visible                       = false;
            m_ModuleAutoFocus.HeightChanged                += new EventHandler(this.OnModuleHeightChanged);

            m_ModuleAutoFocusHS                             = new ModuleAutoFocusHS();
            m_ModuleAutoFocusHS.Anchor                      = AnchorStyles.Right | AnchorStyles.Left | AnchorStyles.Top;
            m_ModuleAutoFocusHS.Location                    = new Point(8, m_ModuleAutoFocus.Bottom+8);
            m_ModuleAutoFocusHS.PanelStyle                  = ControlPanelStyle.Normal;
            m_ModuleAutoFocusHS.Width                       = this.Width - 16;
            m_ModuleAutoFocusHS.Floating                    = false;
            m_ModuleAutoFocusHS.Visible                     = false;
            m_ModuleAutoFocusHS.HeightChanged              += new EventHandler(this.OnModuleHeightChanged);

            m_ModuleLoadSave                                = new ModuleLoadSaveWizard();
            m_ModuleLoadSave.Anchor                         = AnchorStyles.Right | AnchorStyles.Left | AnchorStyles.Top;
            // Starts below the tile scan panel; ResizeModules and UpdateModules later move it.
            m_ModuleLoadSave.Location                       = new Point(8, m_ModuleStageTileScan.Bottom + 8);
            m_ModuleLoadSave.Steps                          = 5;
            m_ModuleLoadSave.Size                           = new Size(this.Width - 16, 160);
            m_ModuleLoadSave.PanelStyle                     = ControlPanelStyle.Normal;
            m_ModuleLoadSave.Floating                       = false;
            m_ModuleLoadSave.Visible                        = false;
            m_ModuleLoadSave.HeightChanged                 += new EventHandler(this.OnModuleHeightChanged);

            // Insertion order sets the initial child order, which UpdateModules rearranges with
            // SetChildIndex; the autofocus panel is added before TIRF here.
            this.Controls.Add(m_ModuleAcquisitionModeWF);
            this.Controls.Add(m_ModuleImageWF);  
            this.Controls.Add(m_ModuleIlluminationWF);
            this.Controls.Add(m_ModuleZScan);
            this.Controls.Add(m_ModuleTScan);
            this.Controls.Add(m_ModulStageMarkFind);
            this.Controls.Add(m_ModuleStageTileScan);
            this.Controls.Add(m_ModuleAutoFocus);    
            this.Controls.Add(m_ModuleTIRF); 
            this.Controls.Add(m_ModuleAutoFocusHS);  
            this.Controls.Add(m_ModuleLoadSave);
        }

        /// <summary>
        /// Re-stacks all eleven panels in a fixed order regardless of visibility, each at the
        /// previous bottom plus 8 and at the current width. It then calls UpdateModules, which
        /// repositions the panels it shows and TIRF, so only the other hidden panels keep the
        /// positions set here.
        /// </summary>
        protected void ResizeModules()
        {
            m_ModuleAcquisitionModeWF.Location          = new Point(8, 8);
            m_ModuleAcquisitionModeWF.Width             = this.Width - 16;
            m_ModuleImageWF.Location                    = new Point(8, m_ModuleAcquisitionModeWF.Bottom + 8);
            m_ModuleImageWF.Width                       = this.Width - 16;
            m_ModuleIlluminationWF.Location             = new Point(8, m_ModuleImageWF.Bottom + 8);
            m_ModuleIlluminationWF.Width                = this.Width - 16;
            m_ModuleZScan.Location                      = new Point(8, m_ModuleIlluminationWF.Bottom+8);
            m_ModuleZScan.Width                         = this.Width - 16;
            m_ModuleTScan.Location                      = new Point(8, m_ModuleZScan.Bottom+8);
            m_ModuleTScan.Width                         = this.Width - 16;
            m_ModulStageMarkFind.Location               = new Point(8, m_ModuleTScan.Bottom+8);
            m_ModulStageMarkFind.Width                  = this.Width-16;
            m_ModuleStageTileScan.Location              = new Point(8, m_ModulStageMarkFind.Bottom + 8);
            m_ModuleStageTileScan.Width                 = this.Width - 16;
            m_ModuleTIRF.Location                       = new Point(8, m_ModuleStageTileScan.Bottom+8);
            m_ModuleTIRF.Width                          = this.Width - 16;
            m_ModuleAutoFocus.Location                  = new Point(8, m_ModuleTIRF.Bottom+8);
            m_ModuleAutoFocus.Width                     = this.Width - 16;
            m_ModuleAutoFocusHS.Location                = new Point(8, m_ModuleAutoFocus.Bottom+8);
            m_ModuleAutoFocusHS.Width                   = this.Width - 16;
            m_ModuleLoadSave.Location                   = new Point(8, m_ModuleAutoFocusHS.Bottom + 8);
            m_ModuleLoadSave.Width                      = this.Width - 16;
            UpdateModules();
        }
        #endregion Controls Creation Member


        /// <summary>
        /// Adds (Add true) or removes (Add false) a panel as a direct child and in InjectedPanels,
        /// then re-lays out the page. A panel that is already a child is not added again, so
        /// repeated calls leave no duplicates in InjectedPanels. The panel's Name must differ from
        /// every other child's, because UpdateModules keys children by Name in a Hashtable.
        /// </summary>
        public bool InjectPanel( LMSControlPanel panel, bool Add )
        {
            if ( Add )
            {
                if (!this.Controls.Contains(panel))
                {
                    this.Controls.Add(panel);
                    InjectedPanels.Add(panel);
                }
                UpdateModules();
                // Success for adding: the panel is now within this control; Contains also counts
                // nested descendants.
                return this.Contains(panel);
            }
            if ( this.Controls.Contains(panel) )
            {
                this.Controls.Remove(panel);
                InjectedPanels.Remove(panel);
            }
            UpdateModules();
            // Success for removing: the panel is no longer a direct child, which also holds if it
            // never was one.
            return this.Controls.Contains(panel)==false;
        }
        /// <summary>
        /// When the camera supports FREE illumination, adds a checked entry for the illumination
        /// panel just after the image panel's entry in the given list, and enables the panel only
        /// if the camera can currently do FREE illumination. Without support the list is unchanged.
        /// </summary>
        protected void AddIlluminationPanalToList(ref ArrayList list)
        {
            bool CanDoFREEIllumination = HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoFREEIllumination.Value;
            bool IsFREEIlluminationSupported = HWServerConnection.ServerStateNode_Root.Instance.Camera.IsFREEIlluminationSupported.Value;

            if ( IsFREEIlluminationSupported )
            {
                m_ModuleIlluminationWF.Enabled = CanDoFREEIllumination;

                ScanModeParameter illumination = new ScanModeParameter();
                illumination.ModuleID = m_ModuleIlluminationWF.Name;
                illumination.CheckState = true;

                // index ends at the image entry's position, or at list.Count if there is no such
                // entry.
                int index = 0;
                foreach( ScanModeParameter item in list )
                {
                    if( (m_ModuleImageWF.Name == item.ModuleID) )
                    {
                        break;
                    }
                    index++;
                }

                // Example: with entries [A, Image, B], index is 1 and 3 > 2, so the entry goes to
                // position 2, between Image and B. If Image is last or missing the test fails and
                // the entry is appended, which is the same spot or the end of the list.
                if( list.Count > index+1 )
                {
                    list.Insert( index+1, illumination );
                }
                else
                {
                    list.Add( illumination );
                }
            }
        }

        #region Common Member
        
        /// <summary>
        /// Rebuilds the page from the configured list. It orders the children by that list and
        /// collects the panels to show: acquisition mode always first, the load/save panel during
        /// GIST preparation, the checked entries and the injected panels. It then removes
        /// unavailable ones and stacks the rest from the top with 8 pixel gaps. Panels that were
        /// hidden before this pass go after all others, and TIRF is placed last and shown according
        /// to hardware flags.
        /// </summary>
        protected void UpdateModules()
        {
            ArrayList UIList = (ArrayList)GUISubjectNode.Instance.AquisitionModeWF.Get();

            ArrayList visibleControls = new ArrayList();
            ArrayList hideAbleControls = new ArrayList();

            visibleControls.Add(m_ModuleAcquisitionModeWF);


            AddIlluminationPanalToList( ref UIList );


            // Looks up children by Name; Hashtable.Add throws ArgumentException if two children
            // share a Name.
            Hashtable controlsHash = new Hashtable();   
            int k=1;
            foreach (Control controls in this.Controls)
            {
                controlsHash.Add(controls.Name, controls);
            }

            //sort module in configured order  
            foreach (ScanModeParameter mode in UIList)
            {
                // Configured entries take child indices 1, 2, 3 and so on in list order, so the
                // later foreach over Controls meets checked panels in configured order. Every
                // ModuleID must name a child; otherwise the Hashtable lookup yields null.
                Control myControl = (Control)controlsHash[mode.ModuleID];
                this.Controls.SetChildIndex(myControl, k);
                k++;
            }
            // In GIST preparation mode the load/save panel is retitled and listed right after the
            // acquisition-mode panel; in every mode both of its buttons are enabled.
            if( (EATLUIMode)(int)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Get() == EATLUIMode.ATLMode_PrepareGIST )
            {
                var gistStep = HWServerConnection.ServerStateNode_Root.Instance.Acquire.GIST.CurrentGISTStep.Value;
                m_ModuleLoadSave.Text = "GSD Settings";
                m_ModuleLoadSave.EnableLoadButton = true;
                m_ModuleLoadSave.EnableSaveButton = true;
                visibleControls.Add(m_ModuleLoadSave);
            }
            else
            {
                m_ModuleLoadSave.EnableLoadButton = true;
                m_ModuleLoadSave.EnableSaveButton = true;
            }
                  
            // A child is kept only if a checked entry names it, and a child with no checked entry
            // is hidden here. Panels put into visibleControls by other routes (acquisition mode,
            // load/save, injected) can be hidden here too, but the stacking loop shows them again.
            foreach (Control controls in this.Controls)
            {
                bool controlFound = false;
                    foreach (ScanModeParameter mode in UIList)
                    {
                        if (controls.Name == mode.ModuleID)
                        {
                            if (mode.CheckState)
                            {
                                visibleControls.Add(controls);
                                controlFound = true;
                            }

                            // Any named child that is not Visible right now goes into
                            // hideAbleControls, checked or not; only those that are also in
                            // visibleControls are affected later. Control.Visible also reads false
                            // while any parent is hidden.
                            if (!controls.Visible)
                            {
                                hideAbleControls.Add(controls);
                            }   
                        } 
                    }

                if (!controlFound)
                    controls.Visible = false;
            }
            // Drops and hides the panels listed as not available after visibility has been
            // decided, so they stay hidden even when checked.
            IsScanModeAvailable(ref visibleControls);

            try
            {
                // Each injected panel goes right after the image panel, so later injections end up
                // nearer to it: injecting A and then B gives Image, B, A. If the image panel is
                // not shown, injected panels are skipped. Exceptions are logged through
                // DebugTracer and do not stop the layout.
                foreach (Control panel in InjectedPanels)
                {
                    int index = visibleControls.IndexOf(m_ModuleImageWF);
                    if (index != -1)
                        visibleControls.Insert(index + 1, panel);
                }
            }
            catch (Exception e)
            {
                DebugTracer dt = new DebugTracer();
                dt.Write(e);
                dt.Trace();
            }


            // top holds the bottom of the last stacked control and each control goes to top + 8,
            // so the first one starts at y = 8.
            int top = 0;
            LMSControlPanel lastPanel = null;
            bool usedAutoCollapsing = false;
            ArrayList HideAbleControlPanels = new ArrayList();
            for (int i = 0; i < visibleControls.Count; i++)
            {
                usedAutoCollapsing = false;
                Control ctrl = (Control)visibleControls[i];

                if (ctrl is LMSControlPanel)
                {
                    LMSControlPanel panel = (LMSControlPanel)ctrl;
                    if (panel.PanelStyle == ControlPanelStyle.Normal)
                    {
                        // Every Normal-style panel is reset to ShowOneStep before it is placed.
                        panel.PanelState    = ControlPanelState.ShowOneStep;

                        // Panels that were hidden before this pass are not placed now but
                        // collected for the end of the stack, and the last of them becomes
                        // lastPanel. When no panel was hidden, lastPanel is the final entry if
                        // that entry is a Normal-style panel.
                        if (hideAbleControls.Count > 0)
                        {
                            foreach (Control hideAbleControl in hideAbleControls)
                            {
                                if (hideAbleControl == ctrl)
                                {
                                    lastPanel = panel;
                                    usedAutoCollapsing = true;
                                    HideAbleControlPanels.Add(lastPanel);
                                }
                            }
                        }
                        else if( (i == (visibleControls.Count-1)) )
                        {
                            lastPanel = panel;
                        } 
                    }
                }
                // Example: an acquisition-mode panel 75 high at y = 8 sets top to 83; an image
                // panel 200 high then goes to y = 91 and top becomes 291.
                if (!usedAutoCollapsing)
                {
                    ctrl.Location = new Point(8, (top) + 8);
                    top = ctrl.Bottom;
                }
                
                ctrl.Visible = true;
            }

            // Panels that were just revealed go below everything else, in the order they were
            // collected, each 8 pixels below the previous one. A later pass sees them as Visible
            // and, unless they were hidden in between, places them in configured order.
            foreach (LMSControlPanel panel in HideAbleControlPanels)
            {
                panel.Location = new Point(8, top + 8);
                panel.Visible = true;
                // A panel hidden while the page grew kept its old width (Mono lays out no hidden
                // anchored child), so it gets the page's width less the margins as it is shown.
                panel.Width = this.Width - 16;
                top = panel.Bottom;
            }
            // TIRF is placed below the stack, and its visibility is set from the camera's
            // CanDoTIRF flag and the two product flags, overriding any decision made above.
            bool CanDoTIRF = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoTIRF.Get();
            bool notSupportedProductCode = (bool)GUISubjectNode.Instance.IsProductCodeELF.Get() ||
                (bool)GUISubjectNode.Instance.IsAF6000EWithoutLicense.Get();
            m_ModuleTIRF.Location = new Point(m_ModuleTIRF.Location.X, top + 8);
            m_ModuleTIRF.Visible = CanDoTIRF && !notSupportedProductCode;

            // Auto-collapsing runs only when a last panel was identified; if none was, for example
            // because the final control is not a Normal-style panel, this step is skipped.
            if (lastPanel != null)
            {
                this.UpdateAutoCollapsing(lastPanel);
            }

        }


        /// <summary>
        /// Removes from the given list, and hides, every control whose Name appears in the
        /// NotAvailableModules subject; if several controls match one ID, only the last match is
        /// removed. The result is always true.
        /// </summary>
        protected bool IsScanModeAvailable(ref ArrayList listOfVisibleControls)
        {
            bool isAvailable = true;
            ArrayList notAvailableModules = (ArrayList)GUISubjectNode.Instance.NotAvailableModules.Get();

            foreach (string moduleID in notAvailableModules)
            {
                Control moduleRef = null;
                foreach(Control ctrl in listOfVisibleControls)
                {
                    if (ctrl.Name == moduleID)
                        moduleRef = ctrl;
                }
                if (moduleRef != null)
                {
                    listOfVisibleControls.Remove(moduleRef);
                    moduleRef.Visible = false;
                }
            }
            return isAvailable;
        }

        /// <summary>
        /// Shows the autofocus panel only when the server reports both that series-scan autofocus
        /// is possible and that it is active.
        /// </summary>
        private void CheckModuleAutoFocusVisibility()
        {
            m_ModuleAutoFocus.Visible = (bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.CanDoSeriesScanAutofocus.Get() ;
            m_ModuleAutoFocus.Visible &= (bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.IsSeriesScanAutofocusActive.Get();
        }

        /// <summary>
        /// Returns false when a visible control's nearest visible control below it does not start
        /// exactly 8 pixels under its bottom, and true otherwise. Only controls that start strictly
        /// below the bottom count, so overlaps are ignored, and a control with nothing below it is
        /// not checked. Example: a bottom of 83 with the next top at 91 passes, while a next top of
        /// 100 makes the result false.
        /// </summary>
        private bool CheckSpace()
        {
            bool adaptNecessary = true;
            foreach (Control ctrl in this.Controls)
            {
                if (ctrl.Visible)
                {
                    int bottom = ctrl.Bottom;
                    // Starting value for the search for the smallest Y below this control; a
                    // control below it replaces it only if that control starts higher.
                    int nextVisibleTop = 10000;
                    bool IControlbelowIsVisisble = false;
                    foreach (Control following in this.Controls) 
                    {
                        if (following.Visible)
                        {
                            if (nextVisibleTop > following.Location.Y)
                            {
                                if (bottom < following.Location.Y)
                                {
                                    nextVisibleTop = following.Location.Y;
                                    IControlbelowIsVisisble = true;
                                }
                            }
                        }
                    }
                    if ((IControlbelowIsVisisble) && ((bottom + 8) != nextVisibleTop))
                        adaptNecessary = false;
                }
            }
            return adaptNecessary;
        }
        #endregion Common Member

    }
}
