/*
 * Shows the acquisition sequence held in the server state as a strip of record items and lets the
 * user load, save, insert, add, remove, delete and rename its elements, and edit pause times and
 * triggers. The constructor registers an observer on server-state entries, then builds the
 * controls, the context menus, the strip and its items, in that order. OnUpdateObserver rebuilds
 * the items through InitSequenceItems when the sequence changes. In record pattern mode, the
 * selection handler and CheckDisableMainFrame enable or disable the main frame panels according to
 * the type of the selected block. Edit handlers do not change the displayed items; they send
 * commands or set server-state subjects, and the strip is rebuilt from server state when the
 * observer reports a change.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using VelmeTro.GUI;
using VelmeTro.SubControls;

using Quantification;

using SoftwarePatterns;

using BRABETIX;

using LASLife.Forms;

using ResLibrary;


namespace LASLife.Modules {

	/// <summary>
	/// Summary description for ModuleRecordPatternControl.
	/// </summary>
	public class ModuleRecordPatternControl : System.Windows.Forms.UserControl {

		private GUISubject.GUISubjectNode m_GUISubject = null;
		/// <summary>
		/// Reports changes of the server-state entries registered in the constructor; its
		/// UpdateEvent drives OnUpdateObserver, and Dispose disposes and clears it.
		/// </summary>
		private SoftwarePatterns.IObserver m_Observer = null;
		/// <summary>
		/// Watches the per-element subjects of the current sequence list; because the elements come
		/// and go, RegisterListEntries refills it so HasOneEntryChanged covers exactly the elements
		/// present.
		/// </summary>
		private SubjectEntryListHelper m_ListEntryObserver = null;

		/// <summary>
		/// Strip created by CreateSequenceControl and docked to fill ScrollRecordPanel; its
		/// SelectedIndex and MouseOverIndex are used directly as positions in CurrentSequenceList,
		/// so both lists are assumed to be in the same order.
		/// </summary>
		protected LASLife.Controls.RecordPatternControl m_RecordPattern;
		/// <summary>
		/// Right-click menu of the strip with Delete, Remove and Rename; it must exist before
		/// CreateSequenceControl hands it to the strip.
		/// </summary>
		protected RALVONOContextMenu m_ContextMenu;
		/// <summary>
		/// Menu of element kinds opened by the Ins and Add toolbar buttons; the chosen kind is
		/// applied together with m_bInsert.
		/// </summary>
		protected RALVONOContextMenu m_ItemContextMenu;

		/// <summary>
		/// Holds the sender of the strip's BeforeContextMenuShown event.
		/// </summary>
		protected LASLife.Controls.RecordItem m_AssociatedContextMenuItem;
		
		// Copy paste
		protected LASLife.Controls.RecordItem m_CopiedItem;
		private VelmeTro.GUI.LMSButton ButtonLoad;
		private VelmeTro.GUI.LMSButton ButtonSave;
		private VelmeTro.GUI.LMSButton ButtonSaveExp;
		/// <summary>
		/// Holds the Loop Settings button (Tag 0) and the Trigger Settings button (Tag 1);
		/// lmsToolBar1_ButtonClick dispatches on the Tag value.
		/// </summary>
		private VelmeTro.GUI.LMSToolBar lmsToolBar1;
		private VelmeTro.SubControls.ToolBarBtn toolBarBtn1;
		private VelmeTro.SubControls.ToolBarBtn toolBarBtn2;
		/// <summary>
		/// Holds the Ins (Tag 0), Add (Tag 1) and pause (Tag 2) buttons; lmsToolBar2_ButtonClick
		/// dispatches on the Tag value.
		/// </summary>
		private VelmeTro.GUI.LMSToolBar lmsToolBar2;
		private VelmeTro.SubControls.ToolBarBtn toolBarBtn3;
		private VelmeTro.SubControls.ToolBarBtn toolBarBtn4;
		private VelmeTro.SubControls.ToolBarBtn toolBarBtn5;
		/// <summary>
		/// Hosts m_RecordPattern; its width follows the control's width through OnResize and its
		/// own SizeChanged handler.
		/// </summary>
		private System.Windows.Forms.Panel ScrollRecordPanel;

		/// <summary>
		/// Written by the Ins or Add button just before m_ItemContextMenu is shown and read when a
		/// menu choice arrives: true inserts after the selected element, false adds through
		/// AddAndCreateBlock without a position.
		/// </summary>
		private bool			m_bInsert = false;
		private System.Windows.Forms.ToolTip m_ToolTip;
		private System.ComponentModel.Container components;

		#region OS Control Methods

		/// <summary>
		/// Creates and lays out the buttons, toolbars and panel and wires their handlers. The
		/// toolbar buttons carry integer Tags (0, 1, 2) that the click handlers unbox, so a new
		/// button needs an int Tag.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.m_ToolTip = new System.Windows.Forms.ToolTip();
			this.m_ToolTip.AutoPopDelay = 5000;
			this.m_ToolTip.InitialDelay = 300;
			this.m_ToolTip.ReshowDelay = 500;

			// Force the ToolTip text to be displayed whether or not the form is active.
			this.m_ToolTip.ShowAlways = true;

			// always activate the tooltips
			this.m_ToolTip.Active = true;

			System.Resources.ResourceManager LMS_ModuleRecordPattern = new System.Resources.ResourceManager(typeof(ModuleRecordPatternControl));
			this.ButtonLoad = new VelmeTro.GUI.LMSButton();
			this.ButtonSave = new VelmeTro.GUI.LMSButton();
			this.ButtonSaveExp = new VelmeTro.GUI.LMSButton();
			this.lmsToolBar1 = new VelmeTro.GUI.LMSToolBar();
			this.toolBarBtn1 = new VelmeTro.SubControls.ToolBarBtn();
			this.toolBarBtn2 = new VelmeTro.SubControls.ToolBarBtn();
			this.lmsToolBar2 = new VelmeTro.GUI.LMSToolBar();
			this.toolBarBtn3 = new VelmeTro.SubControls.ToolBarBtn();
			this.toolBarBtn4 = new VelmeTro.SubControls.ToolBarBtn();
			this.toolBarBtn5 = new VelmeTro.SubControls.ToolBarBtn();
			this.ScrollRecordPanel = new System.Windows.Forms.Panel();
			this.lmsToolBar1.SuspendLayout();
			this.lmsToolBar2.SuspendLayout();
			this.SuspendLayout();
			// 
			// ButtonLoad
			// 
			this.ButtonLoad.BackColor = System.Drawing.SystemColors.Control;
			this.ButtonLoad.CornerType = VelmeTro.GUI.RoundedCorner.eClipBottomRight;
			this.ButtonLoad.FixAlignment = true;
			this.ButtonLoad.FixButtonSize = VelmeTro.GUI.ButtonSize.Normal;
			this.ButtonLoad.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ButtonLoad.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
			this.ButtonLoad.LMSContextMenu = null;
			this.ButtonLoad.Location = new System.Drawing.Point(5, 1);
			this.ButtonLoad.Name = "ButtonLoad";
			this.ButtonLoad.SecondTextLine = "";
			this.ButtonLoad.Size = new System.Drawing.Size(135, 25);
			this.ButtonLoad.TabIndex = 0;
			this.ButtonLoad.Text = "Load";
			this.ButtonLoad.Valid = false;
			this.ButtonLoad.Click += new System.EventHandler(this.ButtonLoad_Click);
			// 
			// ButtonSave
			// 
			this.ButtonSave.BackColor = System.Drawing.SystemColors.Control;
			this.ButtonSave.CornerType = VelmeTro.GUI.RoundedCorner.eClipBottomRight;
			this.ButtonSave.FixAlignment = true;
			this.ButtonSave.FixButtonSize = VelmeTro.GUI.ButtonSize.Normal;
			this.ButtonSave.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ButtonSave.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
			this.ButtonSave.LMSContextMenu = null;
			this.ButtonSave.Location = new System.Drawing.Point(5, 27);
			this.ButtonSave.Name = "ButtonSave";
			this.ButtonSave.SecondTextLine = "";
			this.ButtonSave.Size = new System.Drawing.Size(135, 25);
			this.ButtonSave.TabIndex = 1;
			this.ButtonSave.Text = "Save Lapse";
			this.ButtonSave.Valid = false;
			this.ButtonSave.Click += new System.EventHandler(this.ButtonSave_Click);
			// 
			// ButtonSaveExp
			// 
			this.ButtonSaveExp.BackColor = System.Drawing.SystemColors.Control;
			this.ButtonSaveExp.CornerType = VelmeTro.GUI.RoundedCorner.eClipBottomRight;
			this.ButtonSaveExp.FixAlignment = true;
			this.ButtonSaveExp.FixButtonSize = VelmeTro.GUI.ButtonSize.Normal;
			this.ButtonSaveExp.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ButtonSaveExp.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
			this.ButtonSaveExp.LMSContextMenu = null;
			this.ButtonSaveExp.Location = new System.Drawing.Point(5, 53);
			this.ButtonSaveExp.Name = "ButtonSaveExp";
			this.ButtonSaveExp.SecondTextLine = "";
			this.ButtonSaveExp.Size = new System.Drawing.Size(135, 25);
			this.ButtonSaveExp.TabIndex = 2;
			this.ButtonSaveExp.Valid = false;
			this.ButtonSaveExp.Click += new System.EventHandler(this.ButtonSaveExp_Click);
			// 
			// lmsToolBar1
			// 
			this.lmsToolBar1.BackColor = System.Drawing.SystemColors.Control;
			this.lmsToolBar1.Buttons.AddRange(new VelmeTro.SubControls.ToolBarBtn[] {
																								 this.toolBarBtn1,
																								 this.toolBarBtn2});
			this.lmsToolBar1.ButtonSize = VelmeTro.SubControls.ToolBarBtnSize.eSmall;
			this.lmsToolBar1.Columns = 2;
			this.lmsToolBar1.Controls.Add(this.toolBarBtn1);
			this.lmsToolBar1.Controls.Add(this.toolBarBtn2);
			this.lmsToolBar1.DarkShadow = false;
			this.lmsToolBar1.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
			this.lmsToolBar1.LMSContextMenu = null;
			this.lmsToolBar1.Location = new System.Drawing.Point(151, 1);
			this.lmsToolBar1.MaxColumnCount = 4;
			this.lmsToolBar1.Name = "lmsToolBar1";
			this.lmsToolBar1.Rows = 1;
			this.lmsToolBar1.Size = new System.Drawing.Size(75, 37);
			this.lmsToolBar1.Text = "lmsToolBar1";
			this.lmsToolBar1.ButtonClick += new System.EventHandler(this.lmsToolBar1_ButtonClick);
			// 
			// toolBarBtn1
			// 
			this.toolBarBtn1.BackColor = System.Drawing.Color.FromArgb(0, 0, 0);
			this.toolBarBtn1.BtnSize = VelmeTro.SubControls.ToolBarBtnSize.eSmall;
			this.toolBarBtn1.ButtonColor = System.Drawing.Color.FromArgb(0, 0, 0);
			this.toolBarBtn1.CheckState = false;
			this.toolBarBtn1.DataString = null;
			this.toolBarBtn1.DisabledImage = null;
			this.toolBarBtn1.Font = new System.Drawing.Font("UniversCond", 8F);
			this.toolBarBtn1.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
			this.toolBarBtn1.Image = ((System.Drawing.Image)(LMS_ModuleRecordPattern.GetObject("toolBarBtn1.Image")));
			this.toolBarBtn1.Index = -1;
			this.toolBarBtn1.LMSContextMenu = null;
			this.toolBarBtn1.Location = new System.Drawing.Point(3, 3);
			this.toolBarBtn1.Name = "toolBarBtn1";
			this.toolBarBtn1.PermanentClick = false;
			this.toolBarBtn1.PermanentClickInterval = 100;
			this.toolBarBtn1.Size = new System.Drawing.Size(34, 31);
			this.toolBarBtn1.Style = VelmeTro.SubControls.ToolBarBtnStyle.eDefault;
			this.toolBarBtn1.Tag = 0;
			this.toolBarBtn1.UserColor = false;
			this.m_ToolTip.SetToolTip(this.toolBarBtn1, "Loop Settings");
			// 
			// toolBarBtn2
			// 
			this.toolBarBtn2.BackColor = System.Drawing.Color.FromArgb(0, 0, 0);
			this.toolBarBtn2.BtnSize = VelmeTro.SubControls.ToolBarBtnSize.eSmall;
			this.toolBarBtn2.ButtonColor = System.Drawing.Color.FromArgb(0, 0, 0);
			this.toolBarBtn2.CheckState = false;
			this.toolBarBtn2.DataString = null;
			this.toolBarBtn2.DisabledImage = null;
			this.toolBarBtn2.Font = new System.Drawing.Font("UniversCond", 8F);
			this.toolBarBtn2.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
			this.toolBarBtn2.Image = ResLibrary.ResObj.Instance.GetBitmap("EPTrigger");
			this.toolBarBtn2.DisabledImage = ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_TriggerIn1_Disabled");
			this.toolBarBtn2.Index = -1;
			this.toolBarBtn2.LMSContextMenu = null;
			this.toolBarBtn2.Location = new System.Drawing.Point(38, 3);
			this.toolBarBtn2.Name = "toolBarBtn2";
			this.toolBarBtn2.PermanentClick = false;
			this.toolBarBtn2.PermanentClickInterval = 100;
			this.toolBarBtn2.Size = new System.Drawing.Size(34, 31);
			this.toolBarBtn2.Style = VelmeTro.SubControls.ToolBarBtnStyle.eDefault;
			this.toolBarBtn2.Tag = 1;
			this.toolBarBtn2.Text = "";
			this.toolBarBtn2.UserColor = false;
			this.m_ToolTip.SetToolTip(this.toolBarBtn2, "Trigger Settings");
			// 
			// lmsToolBar2
			// 
			this.lmsToolBar2.BackColor = System.Drawing.SystemColors.Control;
			this.lmsToolBar2.Buttons.AddRange(new VelmeTro.SubControls.ToolBarBtn[] {
																								 this.toolBarBtn3,
																								 this.toolBarBtn4,
																								 this.toolBarBtn5});
			this.lmsToolBar2.ButtonSize = VelmeTro.SubControls.ToolBarBtnSize.eSmall;
			this.lmsToolBar2.Columns = 3;
			this.lmsToolBar2.Controls.Add(this.toolBarBtn3);
			this.lmsToolBar2.Controls.Add(this.toolBarBtn4);
			this.lmsToolBar2.Controls.Add(this.toolBarBtn5);
			this.lmsToolBar2.DarkShadow = false;
			this.lmsToolBar2.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
			this.lmsToolBar2.LMSContextMenu = null;
			this.lmsToolBar2.Location = new System.Drawing.Point(151, 42);
			this.lmsToolBar2.MaxColumnCount = 4;
			this.lmsToolBar2.Name = "lmsToolBar2";
			this.lmsToolBar2.Rows = 1;
			this.lmsToolBar2.Size = new System.Drawing.Size(110, 37);
			this.lmsToolBar2.Text = "lmsToolBar2";
			this.lmsToolBar2.ButtonClick += new System.EventHandler(this.lmsToolBar2_ButtonClick);
			// 
			// toolBarBtn3
			// 
			this.toolBarBtn3.BackColor = System.Drawing.Color.FromArgb(0, 0, 0);
			this.toolBarBtn3.BtnSize = VelmeTro.SubControls.ToolBarBtnSize.eSmall;
			this.toolBarBtn3.ButtonColor = System.Drawing.Color.FromArgb(0, 0, 0);
			this.toolBarBtn3.CheckState = false;
			this.toolBarBtn3.DataString = null;
			this.toolBarBtn3.DisabledImage = null;
			this.toolBarBtn3.Font = new System.Drawing.Font("UniversCond", 8F);
			this.toolBarBtn3.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
			this.toolBarBtn3.Index = -1;
			this.toolBarBtn3.LMSContextMenu = null;
			this.toolBarBtn3.Location = new System.Drawing.Point(3, 3);
			this.toolBarBtn3.Name = "toolBarBtn3";
			this.toolBarBtn3.PermanentClick = false;
			this.toolBarBtn3.PermanentClickInterval = 100;
			this.toolBarBtn3.Size = new System.Drawing.Size(34, 31);
			this.toolBarBtn3.Style = VelmeTro.SubControls.ToolBarBtnStyle.eDefault;
			this.toolBarBtn3.Tag = 0;
			this.toolBarBtn3.Text = "Ins";
			this.toolBarBtn3.UserColor = false;
			// 
			// toolBarBtn4
			// 
			this.toolBarBtn4.BackColor = System.Drawing.Color.FromArgb(0, 0, 0);
			this.toolBarBtn4.BtnSize = VelmeTro.SubControls.ToolBarBtnSize.eSmall;
			this.toolBarBtn4.ButtonColor = System.Drawing.Color.FromArgb(0, 0, 0);
			this.toolBarBtn4.CheckState = false;
			this.toolBarBtn4.DataString = null;
			this.toolBarBtn4.DisabledImage = null;
			this.toolBarBtn4.Font = new System.Drawing.Font("UniversCond", 8F);
			this.toolBarBtn4.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
			this.toolBarBtn4.Image = null;
			this.toolBarBtn4.Index = -1;
			this.toolBarBtn4.LMSContextMenu = null;
			this.toolBarBtn4.Location = new System.Drawing.Point(38, 3);
			this.toolBarBtn4.Name = "toolBarBtn4";
			this.toolBarBtn4.PermanentClick = false;
			this.toolBarBtn4.PermanentClickInterval = 100;
			this.toolBarBtn4.Size = new System.Drawing.Size(34, 31);
			this.toolBarBtn4.Style = VelmeTro.SubControls.ToolBarBtnStyle.eDefault;
			this.toolBarBtn4.Text = "Add";
			this.toolBarBtn4.Tag = 1;
			this.toolBarBtn4.UserColor = false;
			// 
			// toolBarBtn5
			// 
			this.toolBarBtn5.BackColor = System.Drawing.Color.FromArgb(0, 0, 0);
			this.toolBarBtn5.BtnSize = VelmeTro.SubControls.ToolBarBtnSize.eSmall;
			this.toolBarBtn5.ButtonColor = System.Drawing.Color.FromArgb(0, 0, 0);
			this.toolBarBtn5.CheckState = false;
			this.toolBarBtn5.DataString = null;
			this.toolBarBtn5.DisabledImage = ((System.Drawing.Image)(LMS_ModuleRecordPattern.GetObject("RecordPatternPauseImage")));
			this.toolBarBtn5.Font = new System.Drawing.Font("UniversCond", 8F);
			this.toolBarBtn5.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
			this.toolBarBtn5.Image = ((System.Drawing.Image)(LMS_ModuleRecordPattern.GetObject("RecordPatternPauseImage")));
			this.toolBarBtn5.Index = -1;
			this.toolBarBtn5.LMSContextMenu = null;
			this.toolBarBtn5.Location = new System.Drawing.Point(73, 3);
			this.toolBarBtn5.Name = "toolBarBtn5";
			this.toolBarBtn5.PermanentClick = false;
			this.toolBarBtn5.PermanentClickInterval = 100;
			this.toolBarBtn5.Size = new System.Drawing.Size(34, 31);
			this.toolBarBtn5.Style = VelmeTro.SubControls.ToolBarBtnStyle.eDefault;
			this.toolBarBtn5.Text = "";
			this.toolBarBtn5.Tag = 2;
			this.toolBarBtn5.UserColor = false;
			// 
			// ScrollRecordPanel
			// 
			this.ScrollRecordPanel.Location = new System.Drawing.Point(289, 1);
			this.ScrollRecordPanel.Name = "ScrollRecordPanel";
			this.ScrollRecordPanel.Size = new System.Drawing.Size(284, 76);
			this.ScrollRecordPanel.TabIndex = 6;
			this.ScrollRecordPanel.SizeChanged += new System.EventHandler(this.ScrollRecordPanel_SizeChanged);

			// 
			// ModuleRecordPatternControl
			// 
			this.Controls.Add(this.ScrollRecordPanel);
			this.Controls.Add(this.lmsToolBar2);
			this.Controls.Add(this.lmsToolBar1);
			this.Controls.Add(this.ButtonSaveExp);
			this.Controls.Add(this.ButtonSave);
			this.Controls.Add(this.ButtonLoad);
			this.Name = "ModuleRecordPatternControl";
			this.Size = new System.Drawing.Size(590, 80);
			this.lmsToolBar1.ResumeLayout(false);
			this.lmsToolBar2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


		/// <summary>
		/// Keeps a 5-pixel right margin: with the control 590 wide and the panel at X 289, the
		/// width becomes 590 - 289 - 5 = 296.
		/// </summary>
		private void ScrollRecordPanel_SizeChanged(object sender, System.EventArgs e)
		{
			ScrollRecordPanel.Width = this.Width - ScrollRecordPanel.Location.X - 5;
		}

		/// <summary>
		/// Calls the base first so Resize subscribers still run, then applies the same margin rule
		/// as ScrollRecordPanel_SizeChanged.
		/// </summary>
		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize (e);
			ScrollRecordPanel.Width = this.Width - ScrollRecordPanel.Location.X - 5;
		}

		#region Constructors/Destructors

		/// <summary>
		/// Construction order matters: the observer is set up first, InitializeComponent creates
		/// ScrollRecordPanel, CreateContextMenu must run before CreateSequenceControl reads
		/// m_ContextMenu, and InitSequenceItems needs m_RecordPattern.
		/// </summary>
		public ModuleRecordPatternControl() {
			m_GUISubject = GUISubject.GUISubjectNode.Instance;

			m_Observer = SubjectManager.CreateObserver( "ModuleRecordPatternControl");
			m_ListEntryObserver = new SubjectEntryListHelper(m_Observer);
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			// Each registered entry is later tested with HasEntryChanged in OnUpdateObserver; an
			// entry not registered here is not reported by this observer's registrations.
			m_Observer.Register( HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.BlockList.CountEntry);
			m_Observer.Register( HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID);
			m_Observer.Register( HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.Name);			
			m_Observer.Register( HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.Type);	
			m_Observer.Register( HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList);
			m_Observer.Register( HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceBlockID);
			m_Observer.Register( HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CountEntry);
			m_Observer.Register( HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceEntryChanged);
			m_Observer.Register( HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentRunningElementID);
			m_Observer.Register( HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode);
			m_Observer.Register( HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState);
			m_Observer.Register( HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.CanDoTriggerIn);
			m_Observer.Register( HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.CanDoTriggerOut);
			m_Observer.Register( HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.TriggerInArray);
			m_Observer.Register( HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.TriggerOutArray);
			
			// Until InitializeComponent has run, ScrollRecordPanel and the buttons are null, so
			// nothing that touches them may move above this call.
			InitializeComponent();
			CreateContextMenu();
			CreateSequenceControl();
			InitSequenceItems();
			// Runs last so the per-element subjects match the sequence that InitSequenceItems has
			// just shown.
			RegisterListEntries();
		}

		/// <summary>
		/// Collects fourteen subjects for every element of the current sequence list and hands the
		/// whole list to the helper, replacing what it watched before. An empty sequence gives an
		/// empty list, and then no per-element change is reported.
		/// </summary>
		private void RegisterListEntries() {
			ArrayList subjectList = new ArrayList();
			foreach( HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo blockInfo in HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList) {
				subjectList.Add( blockInfo.PauseTime);
				subjectList.Add( blockInfo.Name);
				subjectList.Add( blockInfo.CanDoFrameSyncTriggerIn);
				subjectList.Add( blockInfo.CanDoFrameSyncTriggerOut);
				subjectList.Add( blockInfo.ElementID);
				subjectList.Add( blockInfo.IsVisible);
				subjectList.Add( blockInfo.LoopCount);
				subjectList.Add( blockInfo.LoopToNextElementID);
				subjectList.Add( blockInfo.OutTriggerOnDelay);
				subjectList.Add( blockInfo.OutTriggerOnEnd);
				subjectList.Add( blockInfo.OutTriggerOnStart);
				subjectList.Add( blockInfo.TriggerIn);
				subjectList.Add( blockInfo.TriggerOut);
				subjectList.Add( blockInfo.RemainingLoopCount);
			}
			m_ListEntryObserver.UpdateEntryList( subjectList);
		}

		/// <summary>
		/// Disposes the observer only on an explicit dispose; clearing the field makes a second
		/// call skip it.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing && m_Observer != null) {
				m_Observer.Dispose();
				m_Observer = null;
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Builds the strip with auto-sized items, gives it the right-click menu and hooks its
		/// selection, double-click and before-menu events. AutoScroll stays off on the host panel
		/// because the strip fills it.
		/// </summary>
		protected void CreateSequenceControl () {
			this.m_RecordPattern = new LASLife.Controls.RecordPatternControl();
			this.m_RecordPattern.BackColor = this.BackColor;

			this.m_RecordPattern.Name = "m_RecordPattern";
			this.m_RecordPattern.AutoItemSize = true;
			this.m_RecordPattern.Dock = DockStyle.Fill;
			this.m_RecordPattern.LMSContextMenu = this.m_ContextMenu;
			this.m_RecordPattern.BeforeContextMenuShown += new EventHandler(m_RecordPattern_BeforeContextMenuShown);
			this.m_RecordPattern.SelectedIndexChanged += new EventHandler(m_RecordPattern_SelectedIndexChanged);
			this.m_RecordPattern.MouseDoubleClickIndexChanged += new EventHandler(m_RecordPattern_MouseDoubleClickIndexChanged);

			ScrollRecordPanel.AutoScroll = false;
			ScrollRecordPanel.Controls.Add(this.m_RecordPattern);
		}

		/// <summary>
		/// Acts only in record pattern mode. The selected index is checked against both the strip's
		/// items and the server list, because they can differ between rebuilds. For an ordinary
		/// block the server's selected element is changed only if it differs, and the panels are
		/// enabled. For a macro or pause the same command is sent with
		/// DoNotActivateBlockFromElement set, and the panels are disabled. With no valid selection
		/// (for example -1) the panels are also disabled. Exceptions are traced and not rethrown.
		/// </summary>
		private void m_RecordPattern_SelectedIndexChanged(object sender, EventArgs e) {
			try {
				EATLUIMode eMode = (EATLUIMode)(int) HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Get();
				// Record Pattern mode
				if( eMode == EATLUIMode.eATL_MODE_RP) {
					uint nSequenceBlockID = (uint) HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceBlockID.Get();
					uint nSelectedElementID = (uint) HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSelectedElementID.Get();
                    if( m_RecordPattern.SelectedIndex >= 0 && m_RecordPattern.SelectedIndex < m_RecordPattern.RecordItemCollection.Count &&
						m_RecordPattern.SelectedIndex < HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.Count) {
						HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo blockSel = (HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo) HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList[m_RecordPattern.SelectedIndex];
						// If neither macro nor pause is selected set the current selected element
						if( (int) blockSel.Type.Get() != (int) EATLBlockType.eATL_SEQUENCE_MACRO 
                            && (int) blockSel.Type.Get() != (int) EATLBlockType.eATLBlockPause) 
                        {
							// If not already set the current selected element
							if( nSelectedElementID != (uint) blockSel.ElementID.Get()) {
								HWServerConnection.Command_ATL_Sequence_SetCurrentSelectedElementID cmd = new HWServerConnection.Command_ATL_Sequence_SetCurrentSelectedElementID();
								cmd.BlockIDOfSequence = nSequenceBlockID;
								cmd.ElementID = (uint) blockSel.ElementID.Get();
								cmd.Do();
							}
							// Enable everything, by default
							MainFrame.Instance.MainPanel.Enabled = true;
							MainFrame.Instance.ToolPanel.Enabled = true;
							MainFrame.Instance.ButtonPanel.Enabled = true;
						}
						// If macro or pause set the current selected element
						else {
							// If not already set the current selected element
							if( nSelectedElementID != (uint) blockSel.ElementID.Get()) {
								HWServerConnection.Command_ATL_Sequence_SetCurrentSelectedElementID cmd = new HWServerConnection.Command_ATL_Sequence_SetCurrentSelectedElementID();
								cmd.BlockIDOfSequence = nSequenceBlockID;
								cmd.ElementID = (uint) blockSel.ElementID.Get();
								cmd.DoNotActivateBlockFromElement = true;
								cmd.Do();
							}
							// Disable everything apart of block name and record pattern config
							MainFrame.Instance.MainPanel.Enabled = false;
							MainFrame.Instance.ToolPanel.Enabled = false;
							MainFrame.Instance.ButtonPanel.Enabled = false;
						}
					}
					else {
						MainFrame.Instance.MainPanel.Enabled = false;
						MainFrame.Instance.ToolPanel.Enabled = false;
						MainFrame.Instance.ButtonPanel.Enabled = false;
					}
				}
			}
			catch (Exception ex) {
				// Errors from server reads or commands end here, so a failed selection leaves the
				// panels in their previous state.
				DebugTracer tracer = new DebugTracer();
				tracer.Write(ex);
				tracer.Trace();
			}
		}

		/// <summary>
		/// Handles a double-click only on a pause item inside the strip's range. The event args
		/// must be RecordPatternMouseEventArgs, or the cast throws. The dialog is prefilled with
		/// the pause's PauseTime formatted with ParameterSafeArchive.Culture, and on OK the entered
		/// text is parsed with the same culture and sent with SetWaitTimeForElement.
		/// </summary>
		private void m_RecordPattern_MouseDoubleClickIndexChanged(object sender, EventArgs e) {
			LASLife.Controls.RecordPatternControl.RecordPatternMouseEventArgs mouseEventArgs = (LASLife.Controls.RecordPatternControl.RecordPatternMouseEventArgs) e;
			if( mouseEventArgs.DoubleClickIndex >= 0 && mouseEventArgs.DoubleClickIndex < m_RecordPattern.RecordItemCollection.Count) {
				if( mouseEventArgs.ItemType == LASLife.Controls.EItemType.ePause) {
					HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo pauseInfo = (HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo) HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList[mouseEventArgs.DoubleClickIndex];
                    FormValueInput pauseWaitTimeDlg = new FormValueInput();
                    pauseWaitTimeDlg.Unit = "s";
                    pauseWaitTimeDlg.Caption = "Time to wait";
                    pauseWaitTimeDlg.Value = Convert.ToString(pauseInfo.PauseTime.Get(), ParameterSafeArchive.Culture);
                    pauseWaitTimeDlg.StartPosition = FormStartPosition.CenterScreen;
                    if (pauseWaitTimeDlg.ShowDialog() == DialogResult.OK) {
                        HWServerConnection.Command_ATL_Sequence_SetWaitTimeForElement cmd = new HWServerConnection.Command_ATL_Sequence_SetWaitTimeForElement();
                        cmd.BlockIDOfSequence = (uint) HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceBlockID.Get();
                        int nCount = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.Count;
                        if(nCount > 0) {
                            try {
                                cmd.ElementID = (uint)pauseInfo.ElementID.Get();
                                // Text that does not parse throws here; the catch below traces it
                                // and shows the reason to the user.
                                cmd.WaitTime = System.Convert.ToDouble(pauseWaitTimeDlg.Value, ParameterSafeArchive.Culture);
                                cmd.Do();
                            }
                            catch( Exception ex) {
                                DebugTracer tracer = new DebugTracer();
                                tracer.Write(ex);
                                tracer.Trace();
                                RALVONOMessageBox.Show("Cannot set the Wait Time. Please check input format.\r\nDetails: " + ex.Message);
                            }
                            // Shows the entered value with " s" on the item at once; the next
                            // InitSequenceItems rebuilds the text from server state.
                            LASLife.Controls.RecordItem recordItem = m_RecordPattern[mouseEventArgs.DoubleClickIndex];
                            recordItem.Text = pauseWaitTimeDlg.Value + " s";
                        }
                    }
                }
            }
        }

		/// <summary>
		/// Rebuilds every strip item from CurrentSequenceList. The strip is cleared first, and new
		/// items are added only at the end, so an exception leaves the strip empty and is only
		/// traced. The selection keeps the strip's current index unless the server's selected
		/// element ID is found, in which case that element's position wins.
		/// </summary>
		private void InitSequenceItems () {
			try {
				ArrayList list = new ArrayList();
				uint nElementIDNewSelectedElement = (uint) HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSelectedElementID.Get();
				m_RecordPattern.RecordItemCollection.Clear();
				// Marks which element is currently being scanned, as reported by the server.
				m_RecordPattern.CurrentScanElementID = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentRunningElementID.Value;
				int nIndex = 0;
				int nIndexOfSelectedElement = m_RecordPattern.SelectedIndex;
				foreach( HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo blockInfo in HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList) {
					uint nElementID = (uint) blockInfo.ElementID.Get();
					double fWaitTime = (double) blockInfo.PauseTime.Get();
					int nTriggerIn = (int) blockInfo.TriggerIn.Get();
					int nTriggerOut = (int) blockInfo.TriggerOut.Get();
					int nOutTriggerOnStart = (int) blockInfo.OutTriggerOnStart.Get();
					int nOutTriggerOnEnd = (int) blockInfo.OutTriggerOnEnd.Get();
					int nOutTriggerOnDelay = (int) blockInfo.OutTriggerOnDelay.Get();
					LASLife.Controls.RecordItem recordItem = new LASLife.Controls.RecordItem();
					recordItem.Text = (string) blockInfo.Name.Get();
					recordItem.ID = nElementID;
					recordItem.Parent = m_RecordPattern;
					recordItem.Identifier = nElementID.ToString();
					recordItem.LoopToNextID = (uint) blockInfo.LoopToNextElementID.Get();
					recordItem.LoopCount = (int) blockInfo.LoopCount.Get();
					recordItem.RemainingLoopCount = (int) blockInfo.RemainingLoopCount.Get();
					recordItem.LoopRunning = blockInfo.LoopRunning.Value;
					recordItem.ItemType = LASLife.Controls.EItemType.eJob;
					// Formats the wait time with the current culture, e.g. 2.5 becomes "2.5 s".
					recordItem.WaitTime = fWaitTime.ToString() + " s";
					recordItem.ShowTrigger = true;
					if( nElementIDNewSelectedElement == (uint) blockInfo.ElementID.Get()) {
						nIndexOfSelectedElement = nIndex;
						recordItem.Selected = true;
					}
					// Pause items change type and show their time in the name, e.g. "Wait (10 s)"
					// for a pause named "Wait" with PauseTime 10.
					if( (int) blockInfo.Type.Get() == (int) EATLBlockType.eATLBlockPause) {
						recordItem.ItemType = LASLife.Controls.EItemType.ePause;
						string strPauseTime = System.Convert.ToString( (double) blockInfo.PauseTime.Get());
						recordItem.Text = recordItem.Text + " (" + strPauseTime + " s)";
					}
					// Sets the caption of the whole-sequence save button according to the ATL
					// mode; this runs once per element, so an empty sequence leaves the caption as
					// it was.
					EATLUIMode eUIMode = (EATLUIMode) (int) HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Get();
					if( eUIMode == EATLUIMode.eATL_MODE_RP) {
						this.ButtonSaveExp.Text = "Save Record Pattern";
					}
					else {
						this.ButtonSaveExp.Text = "Save Experiment";
					}

					recordItem.TextTriggerLeft = string.Empty;
					recordItem.TextTriggerRight = string.Empty;
					recordItem.TextTriggerMiddle = string.Empty;

					// A negative trigger value means no trigger is shown. The left text joins the
					// in-trigger and the out-trigger on start, each followed by ';'. The right
					// text holds the out-trigger on end. The middle text holds the trigger-out
					// only for lapse and tile-scan blocks.
					if( nTriggerIn >= 0) {
						recordItem.TextTriggerLeft = this.GetTriggerText( (ETriggerQualifier) nTriggerIn);
						recordItem.TextTriggerLeft += ";";
					}
					if( nOutTriggerOnStart >= 0) {
						recordItem.TextTriggerLeft += GetTriggerText( (ETriggerQualifier) nOutTriggerOnStart);
						recordItem.TextTriggerLeft += ";";
					}
					if( nOutTriggerOnEnd >= 0) {
						recordItem.TextTriggerRight = GetTriggerText( (ETriggerQualifier) nOutTriggerOnEnd);
					}
					if( (int) blockInfo.Type.Get() == (int) EATLBlockType.eATL_SEQUENCE_LAPSE ||
						(int) blockInfo.Type.Get() == (int) EATLBlockType.eATL_SEQUENCE_TILE_SCAN
						) {
						if( nTriggerOut >= 0) {
							recordItem.TextTriggerMiddle += GetTriggerText( (ETriggerQualifier) nTriggerOut);
							recordItem.TextTriggerMiddle += ";";
						}
					}
					// For a pause, a delay out-trigger replaces the whole left text.
					if( nOutTriggerOnDelay >= 0 && (int) blockInfo.Type.Get() == (int) EATLBlockType.eATLBlockPause) {
						recordItem.TextTriggerLeft = GetTriggerText( (ETriggerQualifier) nOutTriggerOnDelay);
					}

					// Strips one trailing ';' from each text: an in-trigger of eInTrigger1 and a
					// start trigger of eOutTrigger2 give "IN 1;OUT 2;", which becomes "IN 1;OUT
					// 2".
					if( recordItem.TextTriggerLeft.EndsWith(";")) {
						recordItem.TextTriggerLeft = recordItem.TextTriggerLeft.Remove(recordItem.TextTriggerLeft.Length - 1);
					}
					if( recordItem.TextTriggerRight.EndsWith(";")) {
						recordItem.TextTriggerRight = recordItem.TextTriggerRight.Remove(recordItem.TextTriggerRight.Length - 1);
					}
					if( recordItem.TextTriggerMiddle.EndsWith(";")) {
						recordItem.TextTriggerMiddle = recordItem.TextTriggerMiddle.Remove(recordItem.TextTriggerMiddle.Length - 1);
					}
					list.Add(recordItem);
					nIndex++;
				}
				m_RecordPattern.RecordItemCollection.Add( list );
				m_RecordPattern.SelectedIndex = nIndexOfSelectedElement;
			}
			catch (Exception ex){
				DebugSystem.Trace( ex.ToString());
			}
		}

		/// <summary>
		/// Scans the strip items for the given element ID and returns its position, or -1 if
		/// absent. With duplicate IDs the last match wins, e.g. IDs 7, 9, 7 searched for 7 give 2.
		/// </summary>
		private int GetSelectedIndex(uint CurrentElementID) {
			int i = 0;
			int nIndex = -1;
			foreach( LASLife.Controls.RecordItem recordItem in m_RecordPattern.RecordItemCollection) {
				if( CurrentElementID == recordItem.ID) {
					nIndex = i;
				}
				i++;
			}
			return nIndex;
		}

		/// <summary>
		/// Runs each check in turn, so one notification can trigger several rebuilds. The load
		/// button, both toolbars and the strip's context menu are enabled only while the scan state
		/// is idle. Leaving record pattern mode re-enables the main frame panels. Entering it
		/// re-applies CheckDisableMainFrame.
		/// </summary>
		private void OnUpdateObserver(object sender, EventArgs e) {
			// Scan status
			if( m_Observer.HasEntryChanged( HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState)) {
				bool bEnable = !( ((int) HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState.Value != (int) BRABETIX.EScanState.eScanIdle));
				this.ButtonLoad.Enabled = bEnable;
				this.lmsToolBar1.Enabled = bEnable;
				this.lmsToolBar2.Enabled = bEnable;
				this.m_RecordPattern.ContextMenuEnabled = bEnable;
			}
			// Record Pattern mode:
			if( m_Observer.HasEntryChanged( HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode)) {
				EATLUIMode eMode = (EATLUIMode)(int) HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Get();
				if( eMode != EATLUIMode.eATL_MODE_RP) {
					MainFrame.Instance.MainPanel.Enabled = true;
					MainFrame.Instance.ToolPanel.Enabled = true;
					MainFrame.Instance.ButtonPanel.Enabled = true;
				}
				else {
					this.CheckDisableMainFrame();
				}
			}
			// Sequence count
			if( m_Observer.HasEntryChanged( HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CountEntry)) {
				InitSequenceItems();
				RegisterListEntries();
			}
			else if( m_ListEntryObserver.HasOneEntryChanged()) {
				InitSequenceItems();
			}
			// Block ID
			if( m_Observer.HasEntryChanged( HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID)) {
				InitSequenceItems();
				this.CheckDisableMainFrame();
			}
			// Sequence ID
			if( m_Observer.HasEntryChanged( HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceBlockID)) {
				InitSequenceItems();
				this.CheckDisableMainFrame();
			}
			// Only moves the running-element mark, without rebuilding the items.
			if( m_Observer.HasEntryChanged( HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentRunningElementID)) {
				m_RecordPattern.CurrentScanElementID = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentRunningElementID.Value;
			}
			// Sequence Entry Changed
			if( m_Observer.HasEntryChanged( HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceEntryChanged)) {
				// The flag is cleared before the rebuild, so a later true from the server counts
				// as a change again.
				HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceEntryChanged.Set( false);
				InitSequenceItems();
				m_Observer.Update();
			}
			// Trigger changed
			if( m_Observer.HasEntryChanged( HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.CanDoTriggerIn) ||
				m_Observer.HasEntryChanged( HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.CanDoTriggerOut) ||
				m_Observer.HasEntryChanged( HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.TriggerInArray) ||
				m_Observer.HasEntryChanged( HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.TriggerOutArray)) {
			}
			// Current selected element
			if( m_Observer.HasEntryChanged( HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSelectedElementID)) {
				CheckDisableMainFrame();
			}
		}

		/// <summary>
		/// Does nothing outside record pattern mode. It first re-syncs the strip's selection to the
		/// server's selected element; if that element is not shown, the index is -1 and the panels
		/// stay unchanged. Unlike the selection handler, it keeps the panels enabled for a macro or
		/// pause when the current block is the eyepiece camera block.
		/// </summary>
		private void CheckDisableMainFrame () {
			EATLUIMode eMode = (EATLUIMode)(int) HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Get();
			if( eMode == EATLUIMode.eATL_MODE_RP) {
				m_RecordPattern.SelectedIndex = this.GetSelectedIndex( (uint) HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSelectedElementID.Get());
				if( m_RecordPattern.SelectedIndex >= 0 && m_RecordPattern.SelectedIndex < m_RecordPattern.RecordItemCollection.Count) {
					HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo blockSel = (HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo) HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList[m_RecordPattern.SelectedIndex];
					// Get current block ID
					uint nCurrentBlockID = (uint) HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID.Get();
					// Get the eye piece camera ID block
					uint nEyePieceCameraBlockID = (uint) HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.EPCameraBlockID.Get();
					// If neither macro nor pause, or the eye piece camera block, enable everything
					if( ((int) blockSel.Type.Get() != (int) EATLBlockType.eATL_SEQUENCE_MACRO && 
						(int) blockSel.Type.Get() != (int) EATLBlockType.eATLBlockPause) ||
						nCurrentBlockID == nEyePieceCameraBlockID) {
						// Enable everything
						MainFrame.Instance.MainPanel.Enabled = true;
						MainFrame.Instance.ToolPanel.Enabled = true;
						MainFrame.Instance.ButtonPanel.Enabled = true;
					}
					else {
						// Disable everything apart of block name and record pattern config
						MainFrame.Instance.MainPanel.Enabled = false;
						MainFrame.Instance.ToolPanel.Enabled = false;
						MainFrame.Instance.ButtonPanel.Enabled = false;
					}
				}
			}
		}
		
		#endregion

		#region Private methods

		/// <summary>
		/// Builds both menus. Every command routes to OnMenuItemClicked and carries its
		/// EItemHandling value in Tag, which selects the action there. The strip menu gets Delete,
		/// Remove and Rename; the item menu gets Normal, Sequential, New Pattern and Existing
		/// Records.
		/// </summary>
		private void CreateContextMenu() {
			m_ContextMenu = new RALVONOContextMenu();
			VelmeTro.SubControls.MenuCommand cmdCopy = new VelmeTro.SubControls.MenuCommand();
			cmdCopy.Text = "Copy";
			cmdCopy.Tag = EItemHandling.eCopy;
			cmdCopy.Click += new EventHandler(OnMenuItemClicked);

			VelmeTro.SubControls.MenuCommand cmdCopyLinked = new VelmeTro.SubControls.MenuCommand();
			cmdCopyLinked.Text = "Copy Linked";
			cmdCopyLinked.Tag = EItemHandling.eCopyLinked;
			cmdCopyLinked.Click += new EventHandler(OnMenuItemClicked);

			VelmeTro.SubControls.MenuCommand cmdPaste = new VelmeTro.SubControls.MenuCommand();
			cmdPaste.Text = "Paste";
			cmdPaste.Tag = EItemHandling.ePaste;
			cmdPaste.Click += new EventHandler(OnMenuItemClicked);

			VelmeTro.SubControls.MenuCommand cmdDeletePermanently = new VelmeTro.SubControls.MenuCommand();
			cmdDeletePermanently.Text = "Delete";
			cmdDeletePermanently.Tag = EItemHandling.eDelete;
			cmdDeletePermanently.Click += new EventHandler(OnMenuItemClicked);
			m_ContextMenu.MenuCommands.Add(cmdDeletePermanently);

			VelmeTro.SubControls.MenuCommand cmdRemove = new VelmeTro.SubControls.MenuCommand();
			cmdRemove.Text = "Remove";
			cmdRemove.Tag = EItemHandling.eRemove;
			cmdRemove.Click += new EventHandler(OnMenuItemClicked);
			m_ContextMenu.MenuCommands.Add(cmdRemove);
			
			VelmeTro.SubControls.MenuCommand cmdRename = new VelmeTro.SubControls.MenuCommand();
			cmdRename.Text = "Rename";
			cmdRename.Tag = EItemHandling.eRename;
			cmdRename.Click += new EventHandler(OnMenuItemClicked);
			m_ContextMenu.MenuCommands.Add(cmdRename);

			// -------------------------------------------------------

			m_ItemContextMenu = new RALVONOContextMenu();
			VelmeTro.SubControls.MenuCommand newElementButton = new VelmeTro.SubControls.MenuCommand();
			newElementButton.Text = "Normal";
			newElementButton.Tag = EItemHandling.eNormal;
			newElementButton.Click += new EventHandler(OnMenuItemClicked);
			m_ItemContextMenu.MenuCommands.Add(newElementButton);

			VelmeTro.SubControls.MenuCommand newSeqElementButton = new VelmeTro.SubControls.MenuCommand();
			newSeqElementButton.Text = "Sequential";
			newSeqElementButton.Tag = EItemHandling.eSequential;
			newSeqElementButton.Click += new EventHandler(OnMenuItemClicked);
			m_ItemContextMenu.MenuCommands.Add(newSeqElementButton);

			VelmeTro.SubControls.MenuCommand newMacroElementButton = new VelmeTro.SubControls.MenuCommand();
			newMacroElementButton.Text = "New Pattern";
			newMacroElementButton.Tag = EItemHandling.eMacro;
			newMacroElementButton.Click += new EventHandler(OnMenuItemClicked);
			m_ItemContextMenu.MenuCommands.Add(newMacroElementButton);

			VelmeTro.SubControls.MenuCommand loadExistMacroElementButton = new VelmeTro.SubControls.MenuCommand();
			loadExistMacroElementButton.Text = "Existing Records";
			loadExistMacroElementButton.Tag = EItemHandling.eLoadExists;
			loadExistMacroElementButton.Click += new EventHandler(OnMenuItemClicked);
			m_ItemContextMenu.MenuCommands.Add(loadExistMacroElementButton);
		}

		/// <summary>
		/// Turns a trigger qualifier into the short label drawn on an item, e.g. eOutTrigger3 gives
		/// "OUT 3"; no trigger and any unlisted value give an empty string.
		/// </summary>
		private string GetTriggerText(ETriggerQualifier eTrigger) {
			string strText = "";
			switch( eTrigger) {
				case ETriggerQualifier.eNoTrigger:
					strText = "";
					break;
				case ETriggerQualifier.eInTrigger1:
					strText = "IN 1";
					break;
				case ETriggerQualifier.eInTrigger2:
					strText = "IN 2";
					break;
				case ETriggerQualifier.eInTrigger3:
					strText = "IN 3";
					break;
				case ETriggerQualifier.eInTrigger4:
					strText = "IN 4";
					break;
				case ETriggerQualifier.eOutTrigger1:
					strText = "OUT 1";
					break;
				case ETriggerQualifier.eOutTrigger2:
					strText = "OUT 2";
					break;
				case ETriggerQualifier.eOutTrigger3:
					strText = "OUT 3";
					break;
				case ETriggerQualifier.eOutTrigger4:
					strText = "OUT 4";
					break;
				case ETriggerQualifier.eOutTrigger5:
					strText = "OUT 5";
					break;
				case ETriggerQualifier.eOutTrigger6:
					strText = "OUT 6";
					break;
				case ETriggerQualifier.eOutTrigger7:
					strText = "OUT 7";
					break;
				case ETriggerQualifier.eOutTrigger8:
					strText = "OUT 8";
					break;
				default:
					strText = "";
					break;
			}
			return strText;
		}

		#endregion

		#region Menu events methods

		/// <summary>
		/// Lets the user pick a .lrp, .ljb or .seq file from the user settings folder and loads it
		/// into the current sequence block with CreateNewInstedOfReplace set to 1. Failures are
		/// only traced and written to the console.
		/// </summary>
		private void ButtonLoad_Click(object sender, System.EventArgs e) {
			System.Windows.Forms.OpenFileDialog openFileDialog1 = new System.Windows.Forms.OpenFileDialog();

			openFileDialog1.CheckPathExists = true;
			openFileDialog1.FilterIndex = 1;
			openFileDialog1.RestoreDirectory = true;
			openFileDialog1.InitialDirectory = CommonDataStructures.AppEnvironment.GetUserSettingsPath();
			openFileDialog1.Filter = "LDM files(*.lrp & *.ljb & *.seq)|*.lrp; *.ljb; *.seq";

			try{
				if( openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
					HWServerConnection.Command_ATL_Block_Load_From_XML cmd = new HWServerConnection.Command_ATL_Block_Load_From_XML();
					cmd.ID = (uint) HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceBlockID.Get();
					cmd.FileName = openFileDialog1.FileName;
					cmd.CreateNewInstedOfReplace = 1;
					cmd.Do();
				}
			}
			catch( Exception ex) {
				DebugSystem.Trace( ex.ToString());
				Console.WriteLine ("Exception :" + ex.Message);
			}
		}

		/// <summary>
		/// Saves the current block, not the sequence, as a .ljb file. The selection is checked only
		/// after the file dialog closes, so the user may choose a file and then get the
		/// no-selection message.
		/// </summary>
		private void ButtonSave_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.SaveFileDialog saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();

			saveFileDialog1.CheckPathExists = true;
			saveFileDialog1.InitialDirectory = CommonDataStructures.AppEnvironment.GetUserSettingsPath();
			saveFileDialog1.Filter = "lapse files (*.ljb)|*.ljb";

			try{
				if( saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
					if( m_RecordPattern.SelectedIndex >= 0) {
						HWServerConnection.Command_ATL_Block_Save_From_XML cmd = new HWServerConnection.Command_ATL_Block_Save_From_XML();
						cmd.ID = (uint) HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID.Get();
						cmd.FileName = saveFileDialog1.FileName;
						cmd.Do();
					}
					else {
						RALVONOMessageBox.Show( "Can't save, no lapse is selected.");
					}
				}
			}
			catch( Exception ex) {
				DebugSystem.Trace( ex.ToString());
				Console.WriteLine ("Exception :" + ex.Message);
			}
		}

        /// <summary>
        /// Saves the whole current sequence block as a .lrp file; no selection is needed. Failures
        /// are only traced and written to the console.
        /// </summary>
        private void ButtonSaveExp_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.SaveFileDialog saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();

			saveFileDialog1.CheckPathExists = true;
			saveFileDialog1.InitialDirectory = CommonDataStructures.AppEnvironment.GetUserSettingsPath();
			saveFileDialog1.Filter = "record pattern files (*.lrp)|*.lrp";

			try{
				if( saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
					HWServerConnection.Command_ATL_Block_Save_From_XML cmd = new HWServerConnection.Command_ATL_Block_Save_From_XML();
					cmd.ID = (uint) HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceBlockID.Get();
					cmd.FileName = saveFileDialog1.FileName;
					cmd.Do();
				}
			}
			catch( Exception ex) {
				DebugSystem.Trace( ex.ToString());
				Console.WriteLine ("Exception :" + ex.Message);
			}
		}

		/// <summary>
		/// Tag 0 opens the loop settings dialog modally. Tag 1 needs a selected element: a pause
		/// opens the pause trigger panel, a macro opens nothing, and any other block opens the job
		/// trigger panel. The selected index is used for both the strip and the server list.
		/// </summary>
		private void lmsToolBar1_ButtonClick(object sender, EventArgs e) {
			VelmeTro.GUI.LMSToolBar.ToolBarBtnClickEventArgs tbArgs = (VelmeTro.GUI.LMSToolBar.ToolBarBtnClickEventArgs) e;
			VelmeTro.SubControls.ToolBarBtn btn = tbArgs.Button;
			if( btn.Tag != null) {
				// Loop or Pause button is clicked
				if( ((int) btn.Tag) == 0) {
					FormATLDebugSequenceDialog wndLoopSettings = new FormATLDebugSequenceDialog();
					wndLoopSettings.StartPosition = FormStartPosition.CenterScreen;
					wndLoopSettings.ShowDialog();
				}
				// Trigger button is clicked
				if( ((int) btn.Tag) == 1) {
					// Check if selected is in valid range
					if( m_RecordPattern.SelectedIndex >= 0) {
						LASLife.Controls.RecordItem recordItem = m_RecordPattern[m_RecordPattern.SelectedIndex];
						int nCount = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.Count;
						if( nCount > 0) {
							HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo blockInfo = (HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo) HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList[m_RecordPattern.SelectedIndex];
							if( recordItem.ItemType == LASLife.Controls.EItemType.ePause) {
								ModuleEPPauseTriggerSettings moduleEPPauseTriggerSettings = new ModuleEPPauseTriggerSettings(blockInfo);
								moduleEPPauseTriggerSettings.FloatPanel(MainFrame.Instance, true);
							}
							else {
								// For macros dont show trigger settings
								if( (EATLBlockType) blockInfo.Type.Get() != EATLBlockType.eATL_SEQUENCE_MACRO) {
									ModuleEPJobTriggerSettings moduleEPJobTriggerSettings = new ModuleEPJobTriggerSettings(blockInfo);
									moduleEPJobTriggerSettings.FloatPanel(MainFrame.Instance, true);
								}
							}
						}
					}
					else {
						RALVONOMessageBox.Show( "Please select a lapse or a pause in the current sequence !");
					}
				}
			}
		}

		/// <summary>
		/// Ins and Add both open the item-kind menu at the mouse and differ only in the m_bInsert
		/// value they leave for OnMenuItemClicked. The pause button inserts a pause after the
		/// selection directly.
		/// </summary>
		private void lmsToolBar2_ButtonClick(object sender, EventArgs e) {
			VelmeTro.GUI.LMSToolBar.ToolBarBtnClickEventArgs tbArgs = (VelmeTro.GUI.LMSToolBar.ToolBarBtnClickEventArgs) e;
			VelmeTro.SubControls.ToolBarBtn btn = tbArgs.Button;
			if( btn.Tag != null) {
				// Insert button is clicked
				if( ((int) btn.Tag) == 0) {
					m_bInsert = true;
					m_ItemContextMenu.Show(this, this.PointToClient(Control.MousePosition));
				}
				if( ((int) btn.Tag) == 1) {
					m_bInsert = false;
					m_ItemContextMenu.Show(this, this.PointToClient(Control.MousePosition));
				}
				// pause button is clicked
				if( ((int) btn.Tag) == 2) {
					InsertPause();
				}
			}
		}

		/// <summary>
		/// Maps the clicked command's Tag to an action. Normal creates a lapse block, Sequential a
		/// tile-scan block and New Pattern a macro block, each inserted or added according to
		/// m_bInsert. Refresh only repaints; new items appear when the observer triggers a rebuild.
		/// </summary>
		private void OnMenuItemClicked(object sender, EventArgs e) {
			VelmeTro.SubControls.MenuCommand menuSender = (VelmeTro.SubControls.MenuCommand) sender;
			EATLBlockType eNewBlockType = EATLBlockType.eATL_SEQUENCE_LAPSE;
			EItemHandling nItem = (EItemHandling) menuSender.Tag;
			switch( nItem) {
				// renames selected item
				case EItemHandling.eRename:
					RenameElement();
					break;
				case EItemHandling.eDelete:
					DeletePermanently();
					break;
				case EItemHandling.eRemove:
					RemoveElementAt();
					break;
				// inserts new item Normal
				case EItemHandling.eNormal:
					eNewBlockType = EATLBlockType.eATL_SEQUENCE_LAPSE;
					InsertElement(eNewBlockType, m_bInsert);
					break;
				// inserts new item Sequential
				case EItemHandling.eSequential:
					eNewBlockType = EATLBlockType.eATL_SEQUENCE_TILE_SCAN;
					InsertElement(eNewBlockType, m_bInsert);
					break;
				// inserts new item Macro
				case EItemHandling.eMacro:
					eNewBlockType = EATLBlockType.eATL_SEQUENCE_MACRO;
					InsertElement(eNewBlockType, m_bInsert);
					break;
				case EItemHandling.eLoadExists:
					ShowExistingJobsDialog(m_bInsert);
					break;
				case EItemHandling.eCopy:
					break;
				case EItemHandling.eCopyLinked:
					break;
				case EItemHandling.ePaste:
					break;
			}
			// Refresh the panel so all new objects can be seen 
			m_RecordPattern.Refresh();
		}

		/// <summary>
		/// Acts on the item under the mouse when the menu opened, not on the selection. The new
		/// name is written straight into the element's Name subject, not sent as a command. The
		/// label is updated and repainted at once, and m_Observer.Update() is then called.
		/// </summary>
		private void RenameElement() {
			if( m_RecordPattern.MouseOverIndex >= 0 && m_RecordPattern.MouseOverIndex < m_RecordPattern.RecordItemCollection.Count) {
				LASLife.Controls.RecordItem recordItem = m_RecordPattern.RecordItemCollection[m_RecordPattern.MouseOverIndex];
				HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo blockInfo = (HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo) HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList[m_RecordPattern.MouseOverIndex];
				LASLife.Forms.FormEnterName wndEnterName = new LASLife.Forms.FormEnterName();
				wndEnterName.FileName = (string)blockInfo.Name.Get();
				if( wndEnterName.ShowDialog() == DialogResult.OK) {
					blockInfo.Name.Set( wndEnterName.FileName);
					recordItem.Text = wndEnterName.FileName;
					this.Invalidate();
					this.Update();
					m_Observer.Update();
				}
			}
		}
		/// <summary>
		/// Takes the element under the mouse out of the current sequence with RemoveElement, by
		/// element ID. DeletePermanently instead deletes the block itself by its block ID.
		/// </summary>
		private void RemoveElementAt() {
			if( m_RecordPattern.MouseOverIndex >= 0) {
				HWServerConnection.Command_ATL_Sequence_RemoveElement cmd = new HWServerConnection.Command_ATL_Sequence_RemoveElement();
				cmd.BlockIDOfSequence = (uint) HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceBlockID.Get();
				int nCount = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.Count;
				if( nCount > 0) {
					HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo blockInfo = (HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo) HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList[m_RecordPattern.MouseOverIndex];
					cmd.ElementID = (uint) blockInfo.ElementID.Get();
					cmd.Do();
				}
			}
		}

		/// <summary>
		/// Deletes the block behind the element under the mouse with Block_Delete, by block ID. It
		/// refuses when the sequence holds one element or fewer, so the last element cannot be
		/// deleted.
		/// </summary>
		private void DeletePermanently() {
			if( m_RecordPattern.MouseOverIndex >= 0) {
				if( HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.Count > 1) {
					HWServerConnection.Command_ATL_Block_Delete cmd = new HWServerConnection.Command_ATL_Block_Delete();
					HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo blockInfo = (HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo) HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList[m_RecordPattern.MouseOverIndex];
					cmd.ID = (uint) blockInfo.BlockID.Get();
					cmd.Do();
				}
				else {
					RALVONOMessageBox.Show( "Last item of sequence cannot be deleted." , Application.ProductName);
				}

			}
		}

		/// <summary>
		/// Appends a new block of the given type to the current sequence with AddAndCreateBlock;
		/// this does the same as the non-insert branch of InsertElement.
		/// </summary>
		private void AddElement(EATLBlockType eBlockType) {
			HWServerConnection.Command_ATL_Sequence_AddAndCreateBlock addElementCmd = new HWServerConnection.Command_ATL_Sequence_AddAndCreateBlock();
			addElementCmd.BlockType = (uint) eBlockType; 
			addElementCmd.BlockIDOfSequence = (uint) HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceBlockID.Get();
			addElementCmd.Do();
		}

		/// <summary>
		/// With bInsert, creates the block after the selected element and needs a selection;
		/// without it, adds the block to the sequence with no position. The nCount check skips the
		/// command when the server list is empty.
		/// </summary>
		private void InsertElement(EATLBlockType eBlockType, bool bInsert) {
			if( bInsert) {
				if( m_RecordPattern.SelectedIndex >= 0) {
					HWServerConnection.Command_ATL_Sequence_InsertAndCreateBlock insertElementCmd = new HWServerConnection.Command_ATL_Sequence_InsertAndCreateBlock();
					insertElementCmd.BlockIDOfSequence = (uint) HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceBlockID.Get();
					int nCount = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.Count;
					if( nCount > 0) {
						HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo blockInfo = (HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo) HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList[m_RecordPattern.SelectedIndex];
						insertElementCmd.ElementAfterID = (uint) blockInfo.ElementID.Get();
						insertElementCmd.BlockType = (uint) eBlockType;
						insertElementCmd.Do();
					}
				}
				else {
					RALVONOMessageBox.Show( "Please select a lapse in the current sequence !");
				}
			}
			else {
				HWServerConnection.Command_ATL_Sequence_AddAndCreateBlock addElementCmd = new HWServerConnection.Command_ATL_Sequence_AddAndCreateBlock();
				addElementCmd.BlockType = (uint) eBlockType; 
				addElementCmd.BlockIDOfSequence = (uint) HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceBlockID.Get();
				addElementCmd.Do();
			}
		}

		/// <summary>
		/// Inserts a pause block after the selected element, using the same command as
		/// InsertElement; with no selection it only shows a message.
		/// </summary>
		private void InsertPause() {
			// Check if selected is in valid range
			if( m_RecordPattern.SelectedIndex >= 0) {
				// Create command
				HWServerConnection.Command_ATL_Sequence_InsertAndCreateBlock insertElementCmd = new HWServerConnection.Command_ATL_Sequence_InsertAndCreateBlock();
				// Set the sequence containing the blocks
				insertElementCmd.BlockIDOfSequence = (uint) HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceBlockID.Get();
				// Get the number of blocks in the current sequence
				int nCount = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.Count;
				// If there are blocks in the sequence
				if( nCount > 0) {
					// Get the position where to insert the pause
					HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo blockInfo = (HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo) HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList[m_RecordPattern.SelectedIndex];
					// Set the ID of the selected element as insert position
					insertElementCmd.ElementAfterID = (uint) blockInfo.ElementID.Get();
					// Set the new block type to delay
					insertElementCmd.BlockType = (uint) EATLBlockType.eATLBlockPause;
					// Execute the command
					insertElementCmd.Do();
				}
			}
			// Nothing selected by the user
			else {
				RALVONOMessageBox.Show( "Please select a job in the current sequence !");
			}
		}

		/// <summary>
		/// Opens the existing-jobs panel for the strip as a floating panel over the main frame;
		/// bInsert becomes UseInsertButton, so the choice made by the Ins or Add button carries
		/// over.
		/// </summary>
		private void ShowExistingJobsDialog(bool bInsert) {
			ModuleEPJobSelection module = new ModuleEPJobSelection(m_RecordPattern);
			module.UseInsertButton = bInsert;
			module.FloatPanel ( MainFrame.Instance, false);
		}

		// Is passed when the edit button is called
		private void m_RecordPattern_BeforeContextMenuShown(object sender, EventArgs e) {
			// The sender is cast to RecordItem, so the strip must raise this event with the item
			// as sender, or the cast throws.
			m_AssociatedContextMenuItem = (LASLife.Controls.RecordItem) sender;
		}

		#endregion
	}
}
