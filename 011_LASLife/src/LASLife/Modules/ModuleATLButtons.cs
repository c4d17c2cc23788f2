/*
 * Shows a row of buttons for the visible ATL blocks from the server state, plus a pause button and
 * an in-series pause button, and keeps them in step with the server through one observer. The
 * constructor registers the watched entries. InitModule and CreateControls then build the timer,
 * panels and buttons. After that, OnUpdateObserver decides for each changed entry whether to
 * rebuild the buttons (InitButtons), refresh their checked and enabled state (CheckButtons) or
 * show the wait form. The block buttons sit on an inner panel that ReLocateButtons lays out and
 * slides sideways inside a clipping panel; when the buttons are too wide, 20-pixel strips at both
 * edges act as scroll arrows driven by mouse events and a repeat timer.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

using VelmeTro.GUI;
using GUISubject;
using GUILogic;
using SoftwarePatterns;
using CommonDataStructures;
using ImageConversion;
using VelmeTro.General;
using ResLibrary;

using LASLife;
using LASLife.GUI;

using RootInstance = HWServerConnection;

//***************************************************************************
//* Declaration of Module ModuleATLButtons
//***************************************************************************
namespace LASLife.Modules
{
    /// <summary>
    /// Layout: m_ButtonPanel is inset 20 pixels from each side of this control, which leaves the
    /// two edge strips free for the painted scroll arrows. m_ScrollPanel, inside it, carries
    /// m_ButtonPause followed by the block buttons.
    /// </summary>
    public class ModuleATLButtons : RALVONOPanel
    {
        private IObserver m_Observer;
        private Panel m_ButtonPanel;
        /// <summary>
        /// Created with the field so it exists before CreateButtonPanel adds it. Its Location.X is
        /// the scroll offset inside m_ButtonPanel.
        /// </summary>
        private Panel m_ScrollPanel = new Panel();
        private RALVONOPushButton m_ButtonInSeriesPause;
        private RALVONOPushButton m_ButtonPause;
        /// <summary>
        /// Watches the per-sequence-block entries gathered by RegisterListEntries. That set follows
        /// the sequence list, so it is gathered again when the block count changes instead of being
        /// registered once in the constructor.
        /// </summary>
        private SubjectEntryListHelper m_ListEntryObserver;
        /// <summary>
        /// Holds the current block buttons. Each Tag holds the block's uint ID, which CheckButtons
        /// and btn_Click read back.
        /// </summary>
        protected ArrayList m_ListOfButtons;

        private bool    m_bScrolling;
        /// <summary>
        /// Left and right 20-pixel edge strips of this control. CheckScrolling recomputes them on
        /// every call, so they follow resizes.
        /// </summary>
        private Rectangle m_rLeftScroll;
        private Rectangle m_rRightScroll;
        /// <summary>
        /// Hover flags set by OnMouseMove. timer_Tick only steps while one of them is true, so
        /// moving off an arrow stops the stepping even though the timer keeps running.
        /// </summary>
        private bool    m_bMouseOverRight;
        private bool    m_bMouseOverLeft;
        /// <summary>
        /// X position of m_ScrollPanel inside m_ButtonPanel. It stays at 0 or below, and
        /// ReLocateButtons keeps it no lower than the visible width minus the content width.
        /// </summary>
        private int     m_nOffset;
        protected Timer timer;

        /// <summary>
        /// True when content is hidden on that side. They decide whether a click or tick may scroll
        /// that way and which color DrawScrollButtons uses for that arrow.
        /// </summary>
        private bool m_bIsLeftScroll;
        private bool m_bIsRightScroll;

        /// <summary>
        /// Created on the first click of m_ButtonInSeriesPause and unregistered while this control
        /// is hidden.
        /// </summary>
        private InSeriesPauseOld m_InSeriesPause;
        
        
        //#################################################################
        //# SECTION: constructor
        //#################################################################
        //#---------------------------------------------------------------------------
        public ModuleATLButtons()
        {
            this.Name = this.ToString();
            m_Observer = SubjectManager.CreateObserver("ModuleATLButtons");
            m_Observer.UpdateEvent += OnUpdateObserver;

            m_ListEntryObserver = new SubjectEntryListHelper(m_Observer);

            
            // Every entry registered here can raise OnUpdateObserver, which tests them one by one
            // with HasEntryChanged. An entry tested there but not registered here would never
            // trigger its branch.
            m_Observer.Register(RootInstance.ServerStateNode_Root.Instance.Acquire.ATL.IsPause);
            m_Observer.Register(RootInstance.ServerStateNode_Root.Instance.Acquire.ATL.BlockList.CountEntry);
            m_Observer.Register(RootInstance.ServerStateNode_Root.Instance.Acquire.ATL.CurrentRunningBlockID);
            m_Observer.Register(HWServerConnection.ScanStateChecker.Instance.SendChange);
            m_Observer.Register(RootInstance.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceBlockID);
            m_Observer.Register(RootInstance.ServerStateNode_Root.Instance.Acquire.CanDoChangeOnIdleOrPrepare);
            m_Observer.Register(RootInstance.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.Name);
            m_Observer.Register(RootInstance.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.Type);
            
            m_Observer.Register(RootInstance.ServerStateNode_Root.Instance.Acquire.CanDoActivateInSeriesPause);
            m_Observer.Register(RootInstance.ServerStateNode_Root.Instance.Acquire.IsInSeriesPauseActive);
            m_Observer.Register(RootInstance.ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType);


            m_Observer.Register(RootInstance.ServerStateNode_Root.Instance.Confocal.ScanningParameter.ZoomStabilizationInProgress);
            m_Observer.Register(GUISubject.GUISubjectNode.Instance.GUITestEntryZoomStabilizationInProgress);
            m_Observer.Register(RootInstance.ServerStateNode_Root.Instance.Confocal.ScanningParameter.HyDVoltageStabilizationInProgress);

            // Sequence-block entries go through the list helper instead of m_Observer, because
            // OnUpdateObserver gathers them again when the block count changes.
            RegisterListEntries();

            // Order matters. InitModule creates m_ListOfButtons and the timer. CreateControls then
            // builds m_ButtonPanel before the pause buttons that are added to it, and runs
            // InitButtons last, since that places block buttons after m_ButtonPause.Right.
            InitModule();
                CreateControls();
        }
        //#---------------------------------------------------------------------------
        private void RegisterListEntries()
        {
            ArrayList ar = new ArrayList();

            // Fourteen entries are gathered for each sequence block, so a change to any of these
            // fields in any block makes HasOneEntryChanged true and rebuilds the buttons. An empty
            // sequence list passes an empty list.
            foreach (HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo seqblock in RootInstance.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList)
            {
                ar.Add(seqblock.PauseTime);
                ar.Add(seqblock.Name);
                ar.Add(seqblock.CanDoFrameSyncTriggerIn);
                ar.Add(seqblock.CanDoFrameSyncTriggerOut);
                ar.Add(seqblock.ElementID);
                ar.Add(seqblock.IsVisible);
                ar.Add(seqblock.LoopCount);
                ar.Add(seqblock.LoopToNextElementID);
                ar.Add(seqblock.OutTriggerOnDelay);
                ar.Add(seqblock.OutTriggerOnEnd);
                ar.Add(seqblock.OutTriggerOnStart);
                ar.Add(seqblock.TriggerIn);
                ar.Add(seqblock.TriggerOut);
                ar.Add(seqblock.RemainingLoopCount);
            }
            
            m_ListEntryObserver.UpdateEntryList(ar);
        }

        //#---------------------------------------------------------------------------
        protected override void Dispose(Boolean disposing) 
        {
            // release observer
            if (m_Observer != null)
            {
                // The observer is disposed on both paths, not only when disposing is true.
                m_Observer.Dispose();
            }
            
            if (disposing)
            {
                // Pairs with RegisterGUIElement in InitModule.
                GUIManager.Instance().UnRegisterGUIElement(this);

                if (m_InSeriesPause != null)
                {
                    m_InSeriesPause.Dispose();
                }
            }

            base.Dispose(disposing);
        }
        #region ===== Check Methods =====

        protected void UpdatePauseButton()
        {
            // When paused, the button shows as pressed with the disabled pause icon; otherwise it
            // shows released with the normal icon.
            if ((bool)RootInstance.ServerStateNode_Root.Instance.Acquire.ATL.IsPause.Get())
            {
                m_ButtonPause.Checked = true;
                m_ButtonPause.Image = (Image)ResObj.Instance.GetBitmap("ID_ICON_Pause_Disabled");
            }
            else
            {
                m_ButtonPause.Checked = false;
                m_ButtonPause.Image = (Image)ResObj.Instance.GetBitmap("ID_ICON_Pause");
            }
        }
        //#---------------------------------------------------------------------------
        private void CheckButtons()
        {
            bool sendChange = (bool)HWServerConnection.ScanStateChecker.Instance.SendChange.Value;

            uint activeBlockID = (uint)RootInstance.ServerStateNode_Root.Instance.Acquire.ATL.CurrentRunningBlockID.Get();

            bool canDo = (bool)RootInstance.ServerStateNode_Root.Instance.Acquire.CanDoChangeOnIdleOrPrepare.Get();

            // While a block runs (nonzero ID), only SendChange gates the panel; with nothing
            // running, CanDoChangeOnIdleOrPrepare must also be true. Example: ID 0, canDo false
            // and sendChange false give a disabled panel, while ID 5 with the same flags gives an
            // enabled one.
            if (activeBlockID != 0)
            {
                m_ButtonPanel.Enabled = !sendChange;
            }
            else
            {
                m_ButtonPanel.Enabled = canDo && !sendChange;
            }
            

            // Only the button whose Tag equals the running block ID is checked. The others get
            // their name reloaded from the block list, which replaces a "Stop" text set by
            // btn_Click; the checked button keeps its current text.
            foreach (LMSStateInfoControl btn in m_ListOfButtons)
            {
                uint id = (uint)btn.Tag;

                btn.Checked = activeBlockID == id;

                if (!btn.Checked)
                    btn.Text = GetBlockName(id);

                btn.Enabled = !sendChange;
            }
        }

        #endregion

        #region ===== Event Handler =====
        //#---------------------------------------------------------------------------
        private void OnUpdateObserver(object sender, EventArgs e)
        {
            if (m_Observer.HasEntryChanged(RootInstance.ServerStateNode_Root.Instance.Acquire.ATL.IsPause))
            {
                UpdatePauseButton();
            }

            // A block count change rebuilds the buttons and gathers the sequence-block entries
            // again. The else-if chain means InitButtons runs at most once per update, even when
            // several of these entries changed together.
            if (m_Observer.HasEntryChanged(RootInstance.ServerStateNode_Root.Instance.Acquire.ATL.BlockList.CountEntry))
            {
                InitButtons();

                RegisterListEntries();
            }
            else if (m_Observer.HasEntryChanged(RootInstance.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.Name))
            {
                InitButtons();
            }
            else if (m_ListEntryObserver.HasOneEntryChanged())
            {
                InitButtons();
            }

            // A change to any of these three inputs of CheckButtons triggers one full recheck.
            if (m_Observer.HasEntryChanged(RootInstance.ServerStateNode_Root.Instance.Acquire.ATL.CurrentRunningBlockID)
                || m_Observer.HasEntryChanged(HWServerConnection.ScanStateChecker.Instance.SendChange)
                || m_Observer.HasEntryChanged(RootInstance.ServerStateNode_Root.Instance.Acquire.CanDoChangeOnIdleOrPrepare))
            {
                CheckButtons();
            }

            if (m_Observer.HasEntryChanged(RootInstance.ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType))
            {
                // Same rule as the initial visibility in CreatePauseButtons.
                m_ButtonInSeriesPause.Visible = (uint)RootInstance.ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType.Value == 1; //InSeries
            }

            if (m_Observer.HasEntryChanged(RootInstance.ServerStateNode_Root.Instance.Acquire.IsInSeriesPauseActive))
            {
                m_ButtonInSeriesPause.Checked = RootInstance.ServerStateNode_Root.Instance.Acquire.IsInSeriesPauseActive.Value;
            }

            if (m_Observer.HasEntryChanged(RootInstance.ServerStateNode_Root.Instance.Acquire.CanDoActivateInSeriesPause))
            {
                m_ButtonInSeriesPause.Enabled = RootInstance.ServerStateNode_Root.Instance.Acquire.CanDoActivateInSeriesPause.Value;
            }


            // The three stabilization flags below share the single wait form of MainFrame. Refresh
            // after Show paints it at once, and a false value of any one flag hides the form.
            if (m_Observer.HasEntryChanged(RootInstance.ServerStateNode_Root.Instance.Confocal.ScanningParameter.ZoomStabilizationInProgress))
            {
                if (RootInstance.ServerStateNode_Root.Instance.Confocal.ScanningParameter.ZoomStabilizationInProgress.Value == true)
                {
                    MainFrame.Instance.FormWait.Show("Stabilizing zoom...");
                    MainFrame.Instance.FormWait.Refresh();
                }
                else
                {
                    MainFrame.Instance.FormWait.Hide();
                }
            }

            if (m_Observer.HasEntryChanged(GUISubject.GUISubjectNode.Instance.GUITestEntryZoomStabilizationInProgress))
            {
                if (GUISubject.GUISubjectNode.Instance.GUITestEntryZoomStabilizationInProgress.Value == true)
                {
                    MainFrame.Instance.FormWait.Show("Stabilizing zoom...");
                    MainFrame.Instance.FormWait.Refresh();
                }
                else
                {
                    MainFrame.Instance.FormWait.Hide();
                }
            }


            if (m_Observer.HasEntryChanged(RootInstance.ServerStateNode_Root.Instance.Confocal.ScanningParameter.HyDVoltageStabilizationInProgress))
            {
                if (RootInstance.ServerStateNode_Root.Instance.Confocal.ScanningParameter.HyDVoltageStabilizationInProgress.Value == true)
                {
                    MainFrame.Instance.FormWait.Show("HyD: Stabilizing high voltage...");
                    MainFrame.Instance.FormWait.Refresh();
                }
                else
                {
                    MainFrame.Instance.FormWait.Hide();
                }
            }
        }

        //#---------------------------------------------------------------------------
        void ButtonInSeriesPause_Click(Object sender, EventArgs e)
        {
            // The helper is created on first use and registered again if OnVisibleChanged
            // unregistered it, before the click is forwarded.
            if (m_InSeriesPause == null)
                m_InSeriesPause = new InSeriesPauseOld(m_ButtonInSeriesPause);

            if (!m_InSeriesPause.Registered)
                m_InSeriesPause.Register();

            m_InSeriesPause.ButtonPause_Click();
        }

        //#---------------------------------------------------------------------------
        void m_ButtonPause_Click(object sender, EventArgs e)
        {
            // Only posts the command. The pressed look comes from UpdatePauseButton once the
            // server reports IsPause.
            HWServerConnection.Command_ATL_Block_Pause cmd = new HWServerConnection.Command_ATL_Block_Pause();
            cmd.PostDo();
        }
        
        //#---------------------------------------------------------------------------
        void timer_Tick(object sender, EventArgs e)
        {
            // Runs first so the arrow availability matches the current offset before stepping.
            CheckScrolling();

            if (m_bMouseOverLeft && m_bIsLeftScroll)
            {
                // The left arrow moves the content right by 20 pixels and the right arrow moves it
                // left. Math.Min stops at 0 and ReLocateButtons clamps the other end. Example:
                // with a visible width of 400 and content of 700, the offset goes 0, -20, … down
                // to -300 and stops.
                m_nOffset += 20;
            }

            if (m_bMouseOverRight && m_bIsRightScroll)
            {
                m_nOffset -= 20;
            }

            m_nOffset = Math.Min(0, m_nOffset);

            // The first tick comes after the 500 ms set by OnMouseDown; later ticks repeat every
            // 100 ms until the mouse is released.
            timer.Interval = 100;

            ReLocateButtons();
        }

        #endregion        

        #region ===== Control Event handler =====
        //#---------------------------------------------------------------------------
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Graphics g = e.Graphics;

            // Arrows are painted only while the content overflows.
            if (Scrolling)
            {
                DrawScrollButtons(g);
            }                          
        }
        //#---------------------------------------------------------------------------
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // CheckScrolling also invalidates and updates, so every mouse move repaints the
            // control.
            CheckScrolling();

            if (Scrolling)
            {
                if (m_rLeftScroll.Contains(e.X, e.Y))
                {
                    Cursor = Cursors.Hand;
                    m_bMouseOverLeft = true;
                    m_bMouseOverRight = false;
                }
                else if (m_rRightScroll.Contains(e.X, e.Y))
                {
                    Cursor = Cursors.Hand;
                    m_bMouseOverRight = true;
                    m_bMouseOverLeft = false;
                }
                else
                {
                    Cursor = Cursors.Default;
                    m_bMouseOverRight = false;
                    m_bMouseOverLeft = false;
                }
            }
            else
            {
                Cursor = Cursors.Default;
                m_bMouseOverRight = false;
                m_bMouseOverLeft = false;
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            // Hiding the control unregisters the in-series pause helper; ButtonInSeriesPause_Click
            // registers it again.
            if (!Visible)
            {
                if (m_InSeriesPause != null)
                    m_InSeriesPause.Unregister();
            }
        }
 
        //#---------------------------------------------------------------------------
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            CheckScrolling();

            if (Scrolling)
            {
                // A press on an active arrow steps once straight away, then starts the timer with
                // a 500 ms first delay. A press anywhere else stops the timer.
                if (m_rLeftScroll.Contains(e.X, e.Y) && m_bIsLeftScroll)
                {
                    m_nOffset += 20;
                    timer.Interval = 500;
                    timer.Enabled = true;

                    m_nOffset = Math.Min(0, m_nOffset);
                    ReLocateButtons();
                }
                else if (m_rRightScroll.Contains(e.X, e.Y) && m_bIsRightScroll)
                {
                    m_nOffset -= 20;
                    timer.Interval = 500;
                    timer.Enabled = true;

                    m_nOffset = Math.Min(0, m_nOffset);
                    ReLocateButtons();
                }
                else
                {
                    timer.Enabled = false;
                }
            }
        }
        //#---------------------------------------------------------------------------
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            // Releasing the left button ends the repeat.
            if (Scrolling && e.Button == MouseButtons.Left)
            {
                timer.Enabled = false;
            }
        }
        //#---------------------------------------------------------------------------
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // Same 20-pixel inset as CreateButtonPanel, followed by a relayout, since the new
            // visible width may now fit or overflow the content.
            m_ButtonPanel.Location = new Point(20,0);
            m_ButtonPanel.Size = new Size(this.Width - 40,this.Height);
            
            ReLocateButtons();
        }
        #endregion


        #region ===== Init =====
        //#---------------------------------------------------------------------------
            protected void InitModule()
            {
                this.Name = "ModuleATLButtons";
                this.BackColor = System.Drawing.Color.Transparent;
                m_ListOfButtons = new ArrayList();

                // Pairs with UnRegisterGUIElement in Dispose.
                GUIManager.Instance().RegisterGUIElement(this);

                // create timer
                timer = new Timer();
                // A new WinForms Timer starts disabled; only OnMouseDown enables it.
                timer.Tick += new System.EventHandler(timer_Tick);
            }

        //#---------------------------------------------------------------------------
        #region ===== Create Controls =====
        //#---------------------------------------------------------------------------
        protected void CreateControls()
        {
            CreateButtonPanel();
            CreatePauseButtons();
            InitButtons();
        }
        //#---------------------------------------------------------------------------
        protected void CreateButtonPanel()
        {
            m_ButtonPanel = new Panel();

            m_ButtonPanel.BackColor = LMSColor.GrayWhite;
            m_ButtonPanel.Name = "m_ButtonPanel";
            m_ButtonPanel.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left));
            m_ButtonPanel.Location = new Point(20,0);
            m_ButtonPanel.Size = new Size(this.Width - 40,this.Height);
            m_ButtonPanel.Visible = true;

            m_ScrollPanel.BackColor = LMSColor.GrayWhite;

            this.Controls.Add(m_ButtonPanel);

            // m_ScrollPanel is a child of m_ButtonPanel, so its Location, Left and Right are in
            // m_ButtonPanel coordinates. CheckScrolling corrects for this.
            m_ButtonPanel.Controls.Add(m_ScrollPanel);
        }
        //#---------------------------------------------------------------------------
        protected void CreatePauseButtons()
        {
            m_ButtonInSeriesPause = new RALVONOPushButton();
            m_ButtonInSeriesPause.Text = "Pause & Relocate";
            m_ButtonInSeriesPause.Click += new EventHandler(ButtonInSeriesPause_Click);
            m_ButtonInSeriesPause.Location = new Point(5, 8);
            m_ButtonInSeriesPause.Size = new Size(125, 35);
            // Initial visibility and enablement are read from the server here; later changes
            // arrive through OnUpdateObserver.
            m_ButtonInSeriesPause.Visible = (uint)RootInstance.ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType.Value == 1; //InSeries
            m_ButtonInSeriesPause.Enabled = RootInstance.ServerStateNode_Root.Instance.Acquire.CanDoActivateInSeriesPause.Value;
            m_ButtonPanel.Controls.Add(m_ButtonInSeriesPause);

            m_ButtonPause = new RALVONOPushButton();
            m_ButtonPause.Name = "m_ButtonPause";
            m_ButtonPause.Text = "Stop";
            m_ButtonPause.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left));
            m_ButtonPause.Image = (Image)ResObj.Instance.GetBitmap("ID_ICON_Pause");
            m_ButtonPause.FixButtonSize = ButtonSize.FixWidthHeight;
            m_ButtonPause.Click += new System.EventHandler(m_ButtonPause_Click);
            m_ButtonPause.Location = new Point(10, 8);
            
            // The pause button goes on the scroll panel and moves with the block buttons, while
            // the in-series button sits directly on m_ButtonPanel.
            m_ScrollPanel.Controls.Add(m_ButtonPause);
        }

        protected string GetBlockName(uint ID)
        {
            string res = "";

            // Linear search by block ID. When no block matches, the empty initial value is
            // returned.
            foreach (HWServerConnection.ServerStateNode_ATL_BlockInfo blockInfo in RootInstance.ServerStateNode_Root.Instance.Acquire.ATL.BlockList)
            {
                uint id = (uint) blockInfo.BlockID.Get();

                if (ID == id)
                {
                    res = (string) blockInfo.Name.Get();
                    break;
                }
            }

            return res;
        }
        //#---------------------------------------------------------------------------
        protected void InitButtons()
        {
            int X = m_ButtonPause.Right + 10;
            
            // Old buttons are disposed and the scroll panel is emptied. Emptying it also removes
            // m_ButtonPause, so the pause button is added back before the new buttons.
            foreach (LMSStateInfoControl oldButton in m_ListOfButtons)
                oldButton.Dispose();
            m_ListOfButtons.Clear();
            m_ScrollPanel.Controls.Clear();
            
            m_ScrollPanel.Controls.Add(m_ButtonPause);
            
            uint activeID = (uint)RootInstance.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID.Get();

            uint defaultID = (uint)RootInstance.ServerStateNode_Root.Instance.Acquire.ATL.DefaultBlockID.Get();

            uint currentBlockID = (uint)RootInstance.ServerStateNode_Root.Instance.Acquire.ATL.CurrentRunningBlockID.Get();

            foreach (HWServerConnection.ServerStateNode_ATL_BlockInfo blockInfo in RootInstance.ServerStateNode_Root.Instance.Acquire.ATL.BlockList)
            {
                uint id = (uint) blockInfo.BlockID.Get();
                
                BRABETIX.EATLBlockType type = (BRABETIX.EATLBlockType)(int)blockInfo.Type.Get();

                // Hidden blocks and blocks of type Selector or RegionOperation get no button.
                if (blockInfo.IsVisible.Value && type != BRABETIX.EATLBlockType.Selector && type != BRABETIX.EATLBlockType.RegionOperation)
                {
                    LMSStateInfoControl button = new LMSStateInfoControl();
                    button.FixSize = StateInfoSize.Medium;

                    button.Text = (string)blockInfo.Name.Get();
                    button.Tag = id;
                    // Checked marks the running block, using the same rule as CheckButtons.
                    button.Checked = currentBlockID == id;
                    button.Click += new EventHandler(btn_Click);

                    // The default block and Measurement blocks get wider buttons: 170 pixels
                    // instead of 110.
                    if (id == defaultID || type == BRABETIX.EATLBlockType.Measurement)
                        button.Width = 170;
                    else
                        button.Width = 110;

                    // These positions are provisional; ReLocateButtons below recomputes them from
                    // the same 10-pixel spacing.
                    button.Location = new Point(X,8);
                    X = button.Right + 10;

                    m_ListOfButtons.Add(button);
                    m_ScrollPanel.Controls.Add(button);
                }
            }

            ReLocateButtons();
        }
        //#---------------------------------------------------------------------------
        protected void ReLocateButtons()
        {
            // The pause button is pinned at 10,8 inside the scroll panel, and the block buttons
            // follow it.
            m_ButtonPause.Location = new Point(10, 8);

            // Content width is the pause button's right edge plus a 10-pixel gap, then each
            // button's width plus 10. Example: a pause button 80 wide ends at 90, giving 100;
            // buttons of 170 and 110 add 180 and 120, for a total of 400.
            int totaleWidth = m_ButtonPause.Right + 10;

            foreach (LMSStateInfoControl btn in m_ListOfButtons)
            {
                totaleWidth += btn.Width + 10;
            }

            m_ScrollPanel.Width = totaleWidth;

            // When the content fits, the offset is reset and the scroll panel is right-aligned.
            // Example: content 300 wide in a 400-wide panel goes to X 100.
            if (totaleWidth <= m_ButtonPanel.Width)
            {
                m_nOffset = 0;
                m_ScrollPanel.Location = new Point(m_ButtonPanel.Width - m_ScrollPanel.Width,0);
            }
            else
            {
                // Otherwise the offset may not drop below the visible width minus the content
                // width, so the last button never moves left of the right edge. Example: 400
                // against 700 allows -300 at most.
                m_nOffset = Math.Max(m_nOffset, m_ButtonPanel.Width - totaleWidth);
                m_ScrollPanel.Location = new Point(m_nOffset, 0);
            }

            
            int X = m_ButtonPause.Right + 10;
            foreach (LMSStateInfoControl btn in m_ListOfButtons)
            {
                btn.Location = new Point(X,8);
                X = btn.Right + 10;
            }

            // Setting Scrolling runs CheckScrolling, which refreshes the arrow state and repaints.
            if (totaleWidth > m_ButtonPanel.Width)
            {
                Scrolling = true;
            }
            else
            {
                Scrolling = false;
            }
        }

        #endregion

        #region ===== Custom Paintings =====
        //#---------------------------------------------------------------------------
        protected void CheckScrolling()
        {
            // The strips match the 20-pixel inset of m_ButtonPanel.
            m_rLeftScroll = new Rectangle(0,0,20,this.Height);
            m_rRightScroll = new Rectangle(this.Width - 20,0,20,this.Height);

            // Scroll panel bounds are relative to m_ButtonPanel, which starts 20 pixels in, so
            // adding 20 turns them into this control's coordinates. Example: with a visible width
            // of 400 and content of 700, offset 0 gives 720 > 420 (true), while offset -300 gives
            // 420 (false).
            if (m_ScrollPanel.Right + 20 > m_ButtonPanel.Right)
            {
                m_bIsRightScroll = true;
            }
            else
            {
                m_bIsRightScroll = false;
            }

            // Same correction on the left side: this is true exactly when the offset is below 0.
            if (m_ScrollPanel.Left + 20 < m_ButtonPanel.Left)
            {
                m_bIsLeftScroll = true;
            }
            else
            {
                m_bIsLeftScroll = false;
            }

            // Forces an immediate repaint so the arrow colors follow the new state.
            Invalidate();
            Update();
        }
        //#---------------------------------------------------------------------------
        protected virtual void DrawScrollButtons(Graphics g)
        {
            Color activeColor = LMSColor.BlackBlue;
            Color inActiveColor = LMSColor.T_11;

            Brush activeBrush = new SolidBrush(activeColor);
            Brush inActiveBrush = new SolidBrush(inActiveColor);

            Pen borderPen = new Pen(LMSColor.AgateGray);

            // The arrows sit 4 pixels above the strip's vertical middle. X centres the
            // 5-pixel-wide left arrow in its strip, at 7 for a 20-pixel strip.
            int Y = m_rLeftScroll.Top + (m_rLeftScroll.Height / 2) - 4;
            int X = m_rLeftScroll.X + ((m_rLeftScroll.Width-5) / 2);
            
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
            // A left-pointing triangle: apex at X,Y and a 12-pixel-tall base 5 pixels to the
            // right.
            path.AddLine(X,Y,X+5,Y-6);
            path.AddLine(X+5,Y-6,X+5,Y+6);
            path.AddLine(X+5,Y+6,X,Y);
            path.CloseFigure();

            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
            // Uses the active color when content is hidden on that side, otherwise the inactive
            // color.
            if (m_bIsLeftScroll)
            {
                g.FillPath(activeBrush, path);
            }
            else
            {
                g.FillPath(inActiveBrush,path);
            }

            // Separator at the inner edge of the left strip, stopping 8 pixels above the bottom.
            g.DrawLine(borderPen, m_rLeftScroll.Right - 1, 0, m_rLeftScroll.Right - 1, m_rLeftScroll.Bottom - 8);

            // The right arrow's apex mirrors the left one, 7 pixels from the right edge, and it
            // points right with its base 6 pixels to the left.
            X = m_rRightScroll.Right - ((m_rRightScroll.Width-5) / 2);

            System.Drawing.Drawing2D.GraphicsPath path2 = new System.Drawing.Drawing2D.GraphicsPath();
            path2.AddLine(X,Y,X-6,Y-6);
            path2.AddLine(X-6,Y-6,X-6,Y+5);
            path2.AddLine(X-6,Y+5,X,Y);
            path2.CloseFigure();

            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
            if (m_bIsRightScroll)
            {
                g.FillPath(activeBrush, path2);            
            }
            else
            {
                g.FillPath(inActiveBrush,path2);            
            }

            g.DrawLine(borderPen, m_rRightScroll.X+1,0, m_rRightScroll.X+1,m_rRightScroll.Bottom - 8);

            // Brushes and pen are created on each paint and released here.
            activeBrush.Dispose();
            inActiveBrush.Dispose();
            borderPen.Dispose();
        }
        //#---------------------------------------------------------------------------
        #endregion
        #endregion
        #region ===== Properties =====

        public bool Scrolling
        {
            get { return m_bScrolling; }
            set 
            { 
                // The setter refreshes the arrows even when the value does not change.
                m_bScrolling = value;
                CheckScrolling();
            }
        }
        #endregion
        #region ===== Logic =====

        void btn_Click(object sender, EventArgs e)
        {
            // Senders that are not LMSStateInfoControl are ignored.
            LMSStateInfoControl btn = sender as LMSStateInfoControl;

            if (btn == null)
                return;

            // If the button is checked at click time, the text becomes "Stop", a run command for
            // the block in Tag is posted with the SelectedElementID of ExpTreeSubjectNode, and
            // Checked is cleared. CheckButtons later sets the checked state from the running block
            // ID. If it is unchecked, all blocks are stopped, and so is the in-series helper's
            // series scan if the helper exists.
            if (btn.Checked)
            {
                btn.Text = "Stop";

                HWServerConnection.Command_ATL_Block_RunBlock cmd = new HWServerConnection.Command_ATL_Block_RunBlock();
                cmd.CurrentDCObjectID = (int)GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID.Get();
                cmd.ID = (uint)btn.Tag;
                cmd.PostDo();

               btn.Checked = false;
            }
            else
            {
                HWServerConnection.Command_ATL_Block_StopAllBlocks cmd = new HWServerConnection.Command_ATL_Block_StopAllBlocks();
                cmd.PostDo();

                if (m_InSeriesPause != null)
                    m_InSeriesPause.StopSeriesScan();
            }
        }

        #endregion
    }
}
