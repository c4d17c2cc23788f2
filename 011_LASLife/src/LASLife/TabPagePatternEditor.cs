/*
 * Shows the server's current sequence list as a pattern editor made of records and loops, and
 * turns toolbar clicks and context-menu choices into server commands or direct writes to server
 * state nodes. The constructor builds the toolbar and menus, hooks the editor's events and calls
 * DisplayPattern, which rebuilds every record, loop and focus subitem from
 * ATL.CurrentSequenceList. Edits are not applied to the drawn records directly: they go out as
 * HWServerConnection commands, or as node writes followed by SubjectManager.Update, and the
 * records change only when DisplayPattern runs again. Two pieces of state steer most actions:
 * _InsertButtonClicked chooses between inserting and appending, and SelectedBlock prefers the
 * record under the mouse over the selection. A no-hardware toggle disables the editing buttons
 * and, through an observer, switches the editor's static drag and drop.
 */
using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.GUI;
using SoftwarePatterns;
using HWServerConnection;
using CommonDataStructures;
using GUISubject;
using LASLife.Forms;
using ZalteTro.Forms;
using BRABETIX;
using MacroInterface;
using SubControls = VelmeTro.SubControls;

namespace LASLife
{
  /// <summary>
  /// Taboage for editing and execution LDM patterns
  /// </summary>
  public class TabPagePatternEditor : RALVONOTabPage
  {
    /// <summary>
    /// The drawing control for the pattern. DisplayPattern adds one record per entry of
    /// ATL.CurrentSequenceList in list order, so a record index is also a list index;
    /// SelectedBlock, DefineLoop, RedefineLoop and DeleteLoop_Click rely on this when they index
    /// the server list with editor positions.
    /// </summary>
    private NewPatternEditor.PatternEditor _pe = new NewPatternEditor.PatternEditor();
    /// <summary>
    /// Block given to the constructor. It supplies the tab text and the BlockID that SavePattern
    /// writes to disk, while the records shown come from ATL.CurrentSequenceList and not from this
    /// block.
    /// </summary>
    public HWServerConnection.ServerStateNode_ATL_BlockInfo _Pattern;
    /// <summary>
    /// Set to true when the Insert button is clicked or its menu is about to open, and to false for
    /// the Add button. AddNewRecord, AddRecordFromFile and AddInsertExistingRecord read it to
    /// choose between placing after the selected element and appending at the end.
    /// </summary>
    private bool _InsertButtonClicked;

    #region toolbar
    /// <summary>
    /// One row of at most eight buttons, placed at the top left; the editor control is placed below
    /// it in the constructor.
    /// </summary>
    internal LMSToolBar _ToolBarPattern = new LMSToolBar();
    private RALVONOContextMenu _ContextMenuAdd = new RALVONOContextMenu();
    /// <summary>
    /// ContextMenuAdd_Click compares a command's Tag with these two values to route it to file
    /// loading or to picking an existing record, instead of creating a new block of that type.
    /// </summary>
    private const uint ADD_ExistingRecord = uint.MaxValue;
    private const uint ADD_RecordFromFile = uint.MaxValue - 1;
    /// <summary>
    /// Record context menu entries, created by FillContextMenuRecord. The visibility methods reach
    /// them through these fields, while clicks are routed by menu text in ContextMenuRecord_Click.
    /// </summary>
    private SubControls.MenuCommand _MenuCommandTrigger;
    private SubControls.MenuCommand _MenuCommandRename;
    /// <summary>
    /// Parent entry of the focus submenu. DisplayPattern clears and refills its subitems on every
    /// refresh, one per auto focus job plus a trailing Offset entry.
    /// </summary>
    private SubControls.MenuCommand _MenuCommandBestFocus;
    private SubControls.MenuCommand _MenuCommandChangePauseDuration;
    private SubControls.MenuCommand _MenuCommandDefineLoop;
    private SubControls.MenuCommand _MenuCommandSave;
    private SubControls.MenuCommand _MenuCommandRemove;
    private SubControls.MenuCommand _MenuCommandDelete;
    private SubControls.MenuCommand _MenuCommandAddSequential;
    private SubControls.MenuCommand _MenuCommandAddConfocalJob;
    private SubControls.MenuCommand _MenuCommandAddCameraJob;
    private SubControls.MenuCommand _MenuCommandShowFCSWizard;

    /// <summary>
    /// Insert starts disabled; DisplayPattern later enables it from the no-hardware checkbox state.
    /// </summary>
    private SubControls.ToolBarBtn _btnInsert = new SubControls.ToolBarBtn();
    private SubControls.ToolBarBtn _btnAppend = new SubControls.ToolBarBtn();
    private SubControls.ToolBarBtn _btnLoad = new SubControls.ToolBarBtn();
    private SubControls.ToolBarBtn _btnSave = new SubControls.ToolBarBtn();
    /// <summary>
    /// Save button menu. The "Selected Record" entry is kept as a field so btnSave_Click can hide
    /// it when no record is selected.
    /// </summary>
    private RALVONOContextMenu _ContextMenuSave = new RALVONOContextMenu();
    private SubControls.MenuCommand _MenuCommandSaveSelectedRecord = new SubControls.MenuCommand();

    private SubControls.ToolBarBtn _btnLoop = new SubControls.ToolBarBtn();
    /// <summary>
    /// Shown by PatternEditor_LoopMouseUp on a right click over a loop.
    /// </summary>
    private RALVONOContextMenu _ContextMenuLoop = new RALVONOContextMenu();
    /// <summary>
    /// Checkbox button that mirrors the server's IsNoneHWMode flag; CheckNoneHWState reads it back
    /// from the server on every DisplayPattern.
    /// </summary>
    private SubControls.ToolBarBtn _btnNoneHW = new SubControls.ToolBarBtn();
    #endregion

    /// <summary>
    /// Shown by PatternEditor_RecordMouseUp on a right click over a record, after
    /// SetContextMenuVisibility has adjusted its entries.
    /// </summary>
    private RALVONOContextMenu _ContextMenuRecord = new RALVONOContextMenu();
    /// <summary>
    /// The node is fetched once at construction, but its CurrentSequenceList is read at each use,
    /// so every lookup sees the list as the server holds it at that moment.
    /// </summary>
    private HWServerConnection.ServerStateNode_ATL ATL = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL;
    private Timer _Timer = new Timer();
    private ToolTip _ToolTip = new ToolTip();
    /// <summary>
    /// Number of auto focus jobs found by the last DisplayPattern.
    /// SetMenuCommandBestFocusVisibility hides "Use Focus of" while it is zero, and it must stay in
    /// step with the focus subitems.
    /// </summary>
    private int _BestFocusJobs;

    /// <summary>
    /// Observer registered on IsNoneHWMode; its update handler re-reads the flag and sets the
    /// editor's static drag and drop to match.
    /// </summary>
    private IObserver Observer;

    // Help
    private Image m_HelpImage;
    private LMSHelp m_Help;
    /// <summary>
    /// Hit area of the help icon. It is an empty rectangle until the first paint with a help image,
    /// and an empty rectangle contains no point, so earlier clicks and moves never hit it.
    /// </summary>
    private Rectangle m_HelpRect;

    /// <summary>
    /// Order matters here: FillContextMenuRecord must run before DisplayPattern, because
    /// DisplayPattern clears the focus subitems and sets the visibility of menu commands that only
    /// exist after that call.
    /// </summary>
    public TabPagePatternEditor(HWServerConnection.ServerStateNode_ATL_BlockInfo pat)
    {
      _Pattern = pat;
      _BestFocusJobs = 0;
      // The pattern name becomes the tab caption and the editor's name; SavePattern later offers
      // this caption as the default file name.
      Text = _Pattern.Name.Value;
      _pe.Name = Text;

      FillToolbar();
      FillContextMenuADD();
      FillContextMenuSave();
      FillContextMenuLoop();
      FillContextMenuRecord();

      // Clicks select on the server, drops move an element, and right mouse-ups on records or
      // loops open the matching context menu.
      _pe.RecordClick += this.LDMJobClick;
      _pe.RecordDrop += this.PatternEditor_RecordDrop;
      _pe.RecordMouseUp += this.PatternEditor_RecordMouseUp;
      _pe.LoopMouseUp += this.PatternEditor_LoopMouseUp;
      
      _pe.Location = new Point(4, 38); // had to add about 12 for some reason so this TOOLBAR wasn't under the TOOLBAR...

      // Eight pixels narrower than the tab, matching the 4 pixel left offset, and anchored left
      // and right so both margins keep their size when the tab resizes.
      _pe.Width = Width - 8;
      _pe.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;

      // If the bitmap lookup yields null, DrawHelpIcon draws nothing and m_HelpRect stays empty,
      // so the help page cannot be opened by a click.
      m_HelpImage = VelmeTro.General.ResourceObjects.Instance.GetBitmap("Help");
      m_Help = new LMSHelp();
      m_Help.Link("DLG_ldm_acquire_pattern.html");

      Controls.Add(_pe);

      // The first fill runs before the observer exists, so the drag and drop flag is set once more
      // explicitly below.
      DisplayPattern();

      Observer = SubjectManager.CreateObserver("TabPagePatternEditor");
      Observer.UpdateEvent += new ObserverUpdateHandler(Observer_UpdateEvent);
      Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.IsNoneHWMode);

      // Drag and drop is a static setting, so it affects every pattern editor. It is kept in step
      // with the no-hardware flag through the observer.
      NewPatternEditor.PatternEditor.EnableDragDrop = !HWServerConnection.ServerStateNode_Root.Instance.Acquire.IsNoneHWMode.Value;
    }

    /// <summary>
    /// Ignores its arguments and reads the flag from the server again, so it works the same
    /// whichever subject triggered it.
    /// </summary>
    void Observer_UpdateEvent(object source, EventArgs e)
    {
      NewPatternEditor.PatternEditor.EnableDragDrop = !HWServerConnection.ServerStateNode_Root.Instance.Acquire.IsNoneHWMode.Value;
    }

    /// <summary>
    /// Data source type of the current acquisition
    /// </summary>
    public EDataSource SystemType
    {
      get
      {
        // The server value is cast to the enum as it stands; a value with no named member still
        // casts, and then matches none of the comparisons made with SystemType.
        uint t = HWServerConnection.ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType.Get();
        return (EDataSource)t;
      }
    }

    /// <summary>
    /// Both entries act on whichever loop is selected in the editor, not on the loop that was
    /// clicked, since the handlers search _pe.Loops for the Selected flag.
    /// </summary>
    private void FillContextMenuLoop()
    {
      SubControls.MenuCommand mc;

      mc = new SubControls.MenuCommand();
      mc.Text = "Redefine Loop";
      mc.Click += RedefineLoop_Click;
      _ContextMenuLoop.MenuCommands.Add(mc);

      mc = new SubControls.MenuCommand();
      mc.Text = "Delete Loop";
      mc.Click += DeleteLoop_Click;
      _ContextMenuLoop.MenuCommands.Add(mc);
    }

    /// <summary>
    /// The "Selected Record" entry saves SelectedBlock as a record file, the "Pattern" entry saves
    /// _Pattern; both open a save dialog first.
    /// </summary>
    private void FillContextMenuSave()
    {
      _MenuCommandSaveSelectedRecord.Text = "Selected Record";
      _MenuCommandSaveSelectedRecord.Click += SaveSelectedRecord_Click;
      _ContextMenuSave.MenuCommands.Add(_MenuCommandSaveSelectedRecord);

      SubControls.MenuCommand mc = new SubControls.MenuCommand();
      mc.Text = "Pattern";
      mc.Click += SavePattern_Click;
      _ContextMenuSave.MenuCommands.Add(mc);

      _btnSave.RALVONOContextMenu = _ContextMenuSave;
    }

    /// <summary>
    /// The toolbar is added to the tab's controls before its buttons are filled in; each button
    /// gets a tooltip through the shared _ToolTip.
    /// </summary>
    private void FillToolbar()
    {
      _ToolBarPattern.Rows = 1;
      _ToolBarPattern.MaxColumnCount = 8;
      _ToolBarPattern.Location = new Point(4, 0);

      Controls.Add(_ToolBarPattern);

      _btnInsert.Text = "Ins";
      _btnInsert.Click += this.btnInsert_Click;
      _btnInsert.Enabled = false;
      _btnInsert.LeftMouseContext = true;
      _ToolBarPattern.Buttons.Add(_btnInsert);
      _ToolTip.SetToolTip(_btnInsert, "Insert");

      _btnAppend.Text = "Add";
      _btnAppend.Click += this.btnAppend_Click;
      _btnAppend.LeftMouseContext = true;
      _ToolBarPattern.Buttons.Add(_btnAppend);
      _ToolTip.SetToolTip(_btnAppend, "Add");

      _btnLoad.Image = ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_LOAD_FILE_ENABLED");
      _btnLoad.Click += this.btnLoad_Click;
      _ToolBarPattern.Buttons.Add(_btnLoad);
      _ToolTip.SetToolTip(_btnLoad, "Load");

      _btnSave.Image = ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_STAGE_SAVE_24x24");
      _btnSave.Click += this.btnSave_Click;
      _btnSave.LeftMouseContext = true;
      _ToolBarPattern.Buttons.Add(_btnSave);
      _ToolTip.SetToolTip(_btnSave, "Save");

      _btnLoop.Image = ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_Loop");
      _btnLoop.Click += this.btnLoop_Click;
      _ToolBarPattern.Buttons.Add(_btnLoop);
      _ToolTip.SetToolTip(_btnLoop, "Define Loop");

      // A checkbox style button with separate images for the unchecked and checked state; its
      // CheckState is what the click handler sends to the server.
      _btnNoneHW.Style = SubControls.ToolBarBtnStyle.CheckBox;
      _btnNoneHW.Image = ResLibrary.ResObj.Instance.GetBitmap("_449_Apply_Without_Hardware_Enabled");
      _btnNoneHW.CheckedImage = ResLibrary.ResObj.Instance.GetBitmap("_450_Apply_Without_Hardware_Checked");
      _btnNoneHW.Click += _btnNoneHW_Click;
      new Modules.ScanDependentEnabler(_btnNoneHW);
      _ToolBarPattern.Buttons.Add(_btnNoneHW);
      _ToolTip.SetToolTip(_btnNoneHW, "View jobs without hardware change");

      _ToolTip.Active = true;
    }

    /// <summary>
    /// While the box is checked, the Add, Insert, Load and Save buttons are disabled; the loop
    /// button is left as it is.
    /// </summary>
    void _btnNoneHW_Click(object sender, EventArgs e)
    {
      _btnAppend.Enabled = !_btnNoneHW.CheckState;
      _btnInsert.Enabled = !_btnNoneHW.CheckState;
      _btnLoad.Enabled = !_btnNoneHW.CheckState;
      _btnSave.Enabled = !_btnNoneHW.CheckState;
      // The flag goes to the server first and the observer is then updated, so the drag and drop
      // setting follows the new state.
      HWServerConnection.ServerStateNode_Root.Instance.Acquire.IsNoneHWMode.Set(_btnNoneHW.CheckState);

      Observer.Update();
    }

    /// <summary>
    /// The Add menu is built once, so the capability flags are read only at construction. Each
    /// command's Tag holds the block type passed to the server and TagExtended holds the data
    /// source value, or -1 from the two-argument overload.
    /// </summary>
    private void FillContextMenuADD()
    {
      bool b_confocal_support = HWServerConnection.ServerStateNode_Root.Instance.Confocal.CanDoConfocal.Value;
      bool b_camera_support = HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoCamera.Value;
      b_camera_support &= HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoSwitchToCamera.Value;
      // With both confocal and camera support, the two entries get distinct names. Otherwise both
      // say "New Job" and differ only by their data source in TagExtended.
      string str = (b_confocal_support && b_camera_support) ? "New Confocal Job" : "New Job";
      // The confocal and camera job entries share one block type and differ only in the data
      // source value in TagExtended, which AddNewRecord passes on unchanged.
      _MenuCommandAddConfocalJob = CreateMenuCommandADD(str, 0, 0);
      if (b_confocal_support && b_camera_support)
        str = "New Camera Job";
      _MenuCommandAddCameraJob = CreateMenuCommandADD(str, 0, 1);

      _MenuCommandAddSequential = CreateMenuCommandADD("New Sequential Job", 1, 0);
      CreateMenuCommandADD("New Pause", 9);

      // The STED entry is added only if both flags are set at construction; unlike the other
      // entries, its visibility is not changed later.
      if (HWServerConnection.ServerStateNode_Root.Instance.Confocal.CanDoConfocal.Value &&
        HWServerConnection.ServerStateNode_Root.Instance.Confocal.STEDDefinition.CanDoSTED.Value)
      {
        CreateMenuCommandADD("New STED Beam Alignment", 15, 0);
      }
      CreateMenuCommandADD("New Pattern", 7);

      CreateMenuCommandADD("Reference to Existing Record", ADD_ExistingRecord);
      CreateMenuCommandADD("Record from File", ADD_RecordFromFile);

      // Add and Insert share one menu; their PreContext handlers record which button opened it
      // before the menu appears, so a menu click knows whether to insert or append.
      _btnAppend.RALVONOContextMenu = _ContextMenuAdd;
      _btnInsert.RALVONOContextMenu = _ContextMenuAdd;

      _btnAppend.PreContext += _btnAppend_PreContext;
      _btnInsert.PreContext += _btnInsert_PreContext;
    }

    /// <summary>
    /// Opening the menu from Add marks the next creation as an append, then refreshes which entries
    /// show.
    /// </summary>
    private void _btnAppend_PreContext(object sender)
    {
      _InsertButtonClicked = false;
      RefreshAddInsert_PreContextVisibility();
    }

    /// <summary>
    /// Opening the menu from Insert marks the next creation as an insert after the selected
    /// element.
    /// </summary>
    private void _btnInsert_PreContext(object sender)
    {
      _InsertButtonClicked = true;
      RefreshAddInsert_PreContextVisibility();
    }

    /// <summary>
    /// The sequential entry shows only for a confocal data source in full ephys mode. The camera
    /// entry needs both camera flags and either an ATL mode other than electrophysiology or
    /// stimulation-only ephys mode. btnAppend_Click and btnInsert_Click set some of these entries
    /// by different tests, so whichever runs last decides.
    /// </summary>
    protected void RefreshAddInsert_PreContextVisibility()
    {
      _MenuCommandAddSequential.Visible = (SystemType == EDataSource.eDataSourceConfocal) && 
        (GUISubjectNode.Instance.ElectroPhysiologyCanDoMode.Value == CommonDataStructures.ECanDoModeEP.eModeEP_ephysFull);
      bool b_confocal_support = HWServerConnection.ServerStateNode_Root.Instance.Confocal.CanDoConfocal.Value;
      bool b_camera_support = HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoCamera.Value;
      b_camera_support &= HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoSwitchToCamera.Value;
      _MenuCommandAddConfocalJob.Visible = b_confocal_support;
      _MenuCommandAddCameraJob.Visible = (b_camera_support && (HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Value != (uint)EATLUIMode.eATLUIModeElectroPhysiology ||
        (GUISubjectNode.Instance.ElectroPhysiologyCanDoMode.Value == CommonDataStructures.ECanDoModeEP.eModeEP_ephysStimulationOnly)));
    }

    /// <summary>
    /// The help icon is drawn after the base paint, so it appears on top of whatever the base class
    /// draws.
    /// </summary>
    protected override void OnPaint(PaintEventArgs e)
    {
      base.OnPaint(e);
      DrawHelpIcon(e.Graphics);
    }

    /// <summary>
    /// Only the cursor changes here; the click itself is handled in OnMouseDown.
    /// </summary>
    protected override void OnMouseMove(MouseEventArgs e)
    {
      base.OnMouseMove(e);
      if(m_HelpRect.Contains(e.X, e.Y))
      {
        Cursor = Cursors.Hand;
      }
      else
      {
        Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// A left click inside the help area opens the linked help page; the base handler then runs for
    /// every click and the tab takes focus. Any exception is traced and not rethrown.
    /// </summary>
    protected override void OnMouseDown(MouseEventArgs e)
    {
      try
      {
        if(m_HelpRect.Contains(e.X, e.Y) &&
          e.Button == MouseButtons.Left)
        {
          m_Help.Show();
        }
        base.OnMouseDown(e);
        Focus();
      }
      catch(Exception err)
      {
        DebugTracer dt = new DebugTracer();
        dt.Write(err);
        dt.Trace();
      }
    }

    /// <summary>
    /// Draws a 14 by 14 circle 20 pixels left of the client's right edge and 3 below its top, with
    /// a shadow, a dark fill and a white outline, then the help image at the same corner. For a
    /// client width of 300 the circle starts at x 280, y 3.
    /// </summary>
    private void DrawHelpIcon(Graphics g)
    {
      if(m_HelpImage != null)
      {
        VelmeTro.General.LMSColor c = new VelmeTro.General.LMSColor(Enabled);
        RectangleF r = (RectangleF)ClientRectangle;

        int rightdist = 20;
        int topdist = 3;

        Rectangle circleRect = new Rectangle(
          (int)(r.Right - rightdist),
          (int)(r.Y + topdist),
          14,
          14);

        System.Drawing.Drawing2D.GraphicsPath gp_helpballon = new System.Drawing.Drawing2D.GraphicsPath();
        gp_helpballon.AddEllipse(circleRect);
        new VelmeTro.Drawing.Shadow(gp_helpballon, VelmeTro.Drawing.Shadow.ShadowStyle.RectBigExtraDark) { Enabled = Enabled }.Render(g);
        {
          Color c_bblue = c.GetBlackBlue();
          Color c_white = c.GetWhite();

          // The smoothing mode is set on the paint Graphics and not restored, so drawing that
          // follows in the same paint pass is antialiased as well.
          g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
          {
            Brush b = new SolidBrush(c_bblue);
            g.FillEllipse(b, circleRect);

            Pen p = new Pen(c_white);
            g.DrawEllipse(p, circleRect);

            // The help hit rect is updated only while the image is drawn, so clicks register only
            // at the last painted position.
            Rectangle imageRect = m_HelpRect = new Rectangle((int)(r.Right - rightdist),
              (int)(r.Y + topdist),
              15,
              15);

            g.DrawImage(m_HelpImage, imageRect.X, imageRect.Y);
          }
        }
      }
    }

    /// <summary>
    /// Entries appear in this order. The text given here is also the key ContextMenuRecord_Click
    /// switches on; "Use Focus of" gets its subitems from DisplayPattern.
    /// </summary>
    private void FillContextMenuRecord()
    {
      _MenuCommandTrigger = CreateMenuCommandRecord("Trigger");
      _MenuCommandShowFCSWizard = CreateMenuCommandRecord("Show FCS Wizard");
      _MenuCommandRename = CreateMenuCommandRecord("Rename");
      _MenuCommandChangePauseDuration = CreateMenuCommandRecord("Change Duration");
      _MenuCommandDefineLoop = CreateMenuCommandRecord("Define Loop");
      _MenuCommandBestFocus = CreateMenuCommandRecord("Use Focus of");
      _MenuCommandSave = CreateMenuCommandRecord("Save");
      _MenuCommandRemove = CreateMenuCommandRecord("Remove");
      _MenuCommandDelete = CreateMenuCommandRecord("Delete");
    }

    /// <summary>
    /// Used for entries without a data source; TagExtended is -1, which AddNewRecord passes on as
    /// the data source.
    /// </summary>
    private SubControls.MenuCommand CreateMenuCommandADD(string sText, uint nBlockType)
    {
      SubControls.MenuCommand mc = new SubControls.MenuCommand();
      mc.Text = sText;
      mc.Tag = nBlockType;
      mc.TagExtended = -1;
      mc.Click += this.ContextMenuAdd_Click;
      _ContextMenuAdd.MenuCommands.Add(mc);
      return mc;
    }

    /// <summary>
    /// Used for job entries; the data source value goes to TagExtended and later to the command's
    /// nDataSource.
    /// </summary>
    private SubControls.MenuCommand CreateMenuCommandADD(string sText, uint nBlockType, int nDataSourceType)
    {
      SubControls.MenuCommand mc = new SubControls.MenuCommand();
      mc.Text = sText;
      mc.Tag = nBlockType;
      mc.TagExtended = nDataSourceType;
      mc.Click += this.ContextMenuAdd_Click;
      _ContextMenuAdd.MenuCommands.Add(mc);
      return mc;
    }

    /// <summary>
    /// Record menu entries carry no Tag; they are told apart only by their text.
    /// </summary>
    private SubControls.MenuCommand CreateMenuCommandRecord(string sText)
    {
      SubControls.MenuCommand mc = new SubControls.MenuCommand();
      mc.Text = sText;
      mc.Click += this.ContextMenuRecord_Click;
      _ContextMenuRecord.MenuCommands.Add(mc);
      return mc;
    }

    /// <summary>
    /// make a text for the small pattern editor box to show overview about the block
    /// </summary>
    internal string CreatePauseString(HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo sbi)
    {
      // Only pause records get a duration suffix; every other type returns null.
      if (sbi.Type.Value == (uint)EATLBlockType.eATLBlockPause)
      {
        string s = " (";
        // PauseTime is truncated to whole seconds; the text only ever shows seconds, so any
        // fraction of a second is dropped.
        int total_sec = (int)sbi.PauseTime.Value;
        // Builds "(h:mm:ss h)", "(m:ss m)" or "(s s)". For example 3725 s gives " (1:02:05 h)",
        // 125 s gives " (2:05 m)" and 42 s gives " (42 s)".
        int Hours = total_sec / 3600;
        if (Hours > 0)
          s += Hours.ToString() + ":";

        int Minutes = (total_sec - (3600 * Hours)) / 60;
        // Minutes are printed whenever hours or minutes are non-zero, padded to two digits only
        // under hours. For example 3605 s gives " (1:00:05 h)", and 0 s gives " (0 s)".
        if ((Hours + Minutes) > 0)
          s += Minutes.ToString(Hours > 0 ? "00" : null) + ":";

        int Seconds = total_sec - (3600 * Hours) - (60 * Minutes);
        // Seconds are padded whenever a larger unit precedes them. The unit suffix names the
        // largest non-zero unit.
        s += Seconds.ToString((Hours + Minutes) > 0 ? "00" : null) + (Hours > 0 ? " h" : Minutes > 0 ? " m" : " s") + ")";
        return s;
      }
      else
      {
        // Null concatenates as an empty string, so records that are not pauses show only their
        // name.
        return null;
      }
    }

    /// <summary>
    /// Rebuilds the whole view from the server list; the constructor and LDMJobClick call it, and
    /// being internal it can be called from elsewhere in the assembly. After the records it sets
    /// Insert, loop and menu states, then appends the Offset focus entry last so it follows all
    /// focus sources.
    /// </summary>
    internal void DisplayPattern()
    {
      // The record list, loops and focus submenu are all rebuilt from the server list on every
      // call, so nothing carries over from earlier state.
      _pe.Records.Clear();
      _pe.Loops.Clear();
      // The focus submenu must be cleared together with the count so that _BestFocusJobs matches
      // its entries.
      _MenuCommandBestFocus.MenuCommands.Clear();
      _BestFocusJobs = 0;

      // Each pass adds exactly one record, which keeps record index and list position equal.
      foreach (HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo sbi in ATL.CurrentSequenceList)
      {
        // create the drawing label for this record
        NewPatternEditor.PatternEditor.Record r = _pe.AddRecord(sbi.Name.Value + CreatePauseString(sbi));

        // initialize left and right trigger labels
        SetTriggerLabels(sbi, r);

        // get selection state from current index
        r.Selected = (sbi.ElementID.Value == ATL.CurrentSequenceList.CurrentSelectedElementID.Value);

        // get running state from current running index
        r.Running = ((ATL.CurrentRunningBlockID.Value == sbi.BlockID.Value) || (sbi.ElementID.Value == ATL.CurrentSequenceList.CurrentRunningElementID.Value));

        // index of the sequence element
        r.ElementID = sbi.ElementID.Value;
        // id of the underlying sequence block
        r.BlockID = sbi.BlockID.Value;

        //
        // set pin configuration
        //

        // auto focus jobs
        r.IsAutoFocusOnStart = LDMHelper.BlockIsAutoFocus(sbi);
        // A record counts as linked if it has a link block ID or uses the Internal focus mode.
        r.IsLinked = (sbi.AF_LinkBlockID.Value != 0) ||
          (sbi.AF_LDM_Mode.Value == (uint)EAutoFocusLDMMode.eAF_LDM_Internal);

        // Tooltip
        r.ToolTipText = sbi.Name.Value;

        // Auto focus jobs get a tooltip marker and become sources in the focus submenu; the
        // counter lets the menu hide itself when there are no sources.
        if (r.IsAutoFocusOnStart)
        {
          r.ToolTipText += " [Focus]";
          // An auto focus job is the source of a focus, so it is never shown as linked, even if it
          // carries a link ID.
          r.IsLinked = false; // a AF-Job doesn't use another focus, it was the source focus
          // Every auto focus job becomes a "Use Focus of" entry. The Tag holds the External mode
          // and TagExtended holds its block ID, which SetAFInfoForBlock reads.
          AddBestFocusSubItem(sbi.Name.Value, (int)EAutoFocusLDMMode.eAF_LDM_External, sbi.BlockID.Value);
          _BestFocusJobs++;
        }
        // With the Internal mode and a link ID of 0, no tooltip line is added unless some block
        // has ID 0, since GetBlockByID returns null for an unknown ID.
        if (r.IsLinked)
        {
          HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo linkedBI = GetBlockByID(sbi.AF_LinkBlockID.Value);
          if (linkedBI != null)
          {
            // The stored offset is in metres; multiplying by 1e6 and formatting with three
            // decimals shows 1.5e-6 as "1.500 µm".
            r.ToolTipText += "\nUses Focus of " + linkedBI.Name.Value + 
                "\nOffset: " + string.Format("{0:0.000} µm", sbi.AF_Offset.Value * 1e6);
          }
        }
        // Create loops
        if (sbi.LoopCount.Value > 0)
        {
          // A loop is stored on its last element, which points back to its first element. The last
          // index is therefore the record just added. A missing start element means no loop is
          // drawn.
          int start_idx = GetElementIndexByID(sbi.LoopToNextElementID.Value);
          // GetElementIndexByID returns -1 when the start element is not in the list.
          if (start_idx > -1)
          {
            NewPatternEditor.PatternEditor.Loop lp = new NewPatternEditor.PatternEditor.Loop();
            lp.FirstRecordIndex = start_idx;
            lp.LastRecordIndex = _pe.Records.Count - 1;
            // ExecutionCount counts the first pass, so a LoopCount of 3 shows 4 executions.
            lp.ExecutionCount = sbi.LoopCount.Value + 1;
            // Running state and remaining count are copied from the last element of the loop,
            // where the server keeps them.
            lp.LoopRunning = sbi.LoopRunning.Value;
            lp.LoopCount = sbi.LoopCount.Value;
            lp.RemainingLoopCount = sbi.RemainingLoopCount.Value;
            _pe.Loops.Add(lp);
          }
        }
      }

      // Requests a redraw after the records and loops have been rebuilt.
      _pe.Invalidate();
      // This value is overwritten at once by the next line, so only the no-hardware check decides
      // whether Insert is enabled.
      _btnInsert.Enabled = (_pe.SelectedIndex > -1);
      _btnInsert.Enabled = !_btnNoneHW.CheckState;

      //
      // SetContextMenuVisibility
      //
      // Trigger
      _MenuCommandTrigger.Visible = (SelectedBlock != null) && (SelectedBlock.Type.Value != (uint)EATLBlockType.eATLBlockSequence);

      // FCS wizard
      _MenuCommandShowFCSWizard.Visible = (SelectedBlock != null) && (SelectedBlock.Type.Value == (uint)EATLBlockType.eATLBlockFCS) && (HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Value == (uint)EATLUIMode.eATLUIModeATL);

      // Loop
      HWServerConnection.ServerStateNode_ATL_BlockInfo cbi = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequence;
      // The loop button needs a current sequence that is not the LDM default pattern and a
      // selected record; SetMenuCommandLoopVisibility applies the same first two tests to the
      // "Define Loop" entry.
      _btnLoop.Enabled = ((cbi != null) && (cbi.BlockID.Value != HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.LDMDefaultPatternID.Value) && (_pe.SelectedIndex > -1));

      // Best Focus of 
      AddBestFocusSubItem("Offset", -1, 0);
      // This sync runs after Insert took its enabled state from the checkbox, so that state
      // follows the checkbox as it was before the server value was read back.
      CheckNoneHWState();
    }

    /// <summary>
    /// Reads the flag from the server and repaints the checkbox; the enabled state of the other
    /// buttons is changed only in _btnNoneHW_Click.
    /// </summary>
    private void CheckNoneHWState()
    {
      _btnNoneHW.CheckState = HWServerConnection.ServerStateNode_Root.Instance.Acquire.IsNoneHWMode.Get();
      _btnNoneHW.Invalidate();
    }


    /// <summary>
    /// Tag holds the mode as a boxed int and TagExtended the source block ID as a boxed uint. A Tag
    /// of -1 marks the Offset entry, which opens the offset dialog instead of linking.
    /// </summary>
    private void AddBestFocusSubItem(string Text, int eMode, uint ID)
    {
      SubControls.MenuCommand mc = new SubControls.MenuCommand();
      mc.Text = Text;
      mc.Click += this.SubMenuItemBestFocusClick;
      mc.Tag = eMode;
      mc.TagExtended = ID;
      _MenuCommandBestFocus.MenuCommands.Add(mc);
    }

    /// <summary>
    /// Writes the focus mode and link straight into the block's node values; the caller calls
    /// SubjectManager.Update once after all blocks are done. A null entry, or a Tag naming neither
    /// mode, leaves the block unchanged.
    /// </summary>
    private void SetAFInfoForBlock(HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo sbi, SubControls.MenuCommand entry, bool bShare)
    {
      if (entry != null)
      {
        // The unboxing cast requires Tag to hold a boxed int. Entries built by AddBestFocusSubItem
        // always do.
        switch ((EAutoFocusLDMMode)entry.Tag)
        {
          case EAutoFocusLDMMode.eAF_LDM_External:
            if (sbi.AF_LDM_Mode.Value == (uint)EAutoFocusLDMMode.eAF_LDM_External)
            {
              // When all selected jobs share the mode and already link to this source, a second
              // click clears the link, which makes the entry a toggle. If their modes differ,
              // every selected job is set to the link instead.
              if (bShare && (sbi.AF_LinkBlockID.Value == (uint)entry.TagExtended))
              {
                sbi.AF_LinkBlockID.Value = 0;
                sbi.AF_LDM_Mode.Value = 0;
                break;
              }
            }
            // For example, a block with mode 0 clicked on the entry for source block 12 ends up
            // with link 12 and the External mode.
            sbi.AF_LinkBlockID.Value = (uint)entry.TagExtended;
            sbi.AF_LDM_Mode.Value = (uint)EAutoFocusLDMMode.eAF_LDM_External;
            break;
          case EAutoFocusLDMMode.eAF_LDM_Internal:
            sbi.AF_LinkBlockID.Value = 0;
            if (sbi.AF_LDM_Mode.Value == (uint)EAutoFocusLDMMode.eAF_LDM_Internal)
            {
              // The Internal mode toggles off in the same way. The link ID is cleared in either
              // case.
              if (bShare)
              {
                sbi.AF_LDM_Mode.Value = 0;
                break;
              }
            }
            sbi.AF_LDM_Mode.Value = (uint)EAutoFocusLDMMode.eAF_LDM_Internal;
            break;
        }
      }
    }

    /// <summary>
    /// Compares every selected record's block with SelectedBlock, which may be the hovered record
    /// rather than a selected one. With no selected records it returns true.
    /// </summary>
    private bool SelectedJobsShareAFLDMMode()
    {
      for (int i = 0; i < _pe.Records.Count; i++)
      {
        if (_pe.Records[i].Selected)
        {
          HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo sbi = GetBlockByID(_pe.Records[i].BlockID);
          // GetBlockByID may return null for a record whose block is no longer in the list, and
          // this loop does not check for it.
          if (sbi.AF_LDM_Mode.Value != SelectedBlock.AF_LDM_Mode.Value)
          {
            return false;
          }
        }
      }
      return true;
    }

    /// <summary>
    /// Same walk as SelectedJobsShareAFLDMMode, comparing the link block IDs instead of the modes.
    /// </summary>
    private bool SelectedJobsShareAFLDMLinkID()
    {
      for (int i = 0; i < _pe.Records.Count; i++)
      {
        if (_pe.Records[i].Selected)
        {
          HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo sbi = GetBlockByID(_pe.Records[i].BlockID);
          if (sbi.AF_LinkBlockID.Value != SelectedBlock.AF_LinkBlockID.Value)
          {
            return false;
          }
        }
      }
      return true;
    }

    /// <summary>
    /// STED alignment blocks count like pauses here, so either kind in the selection hides the
    /// focus submenu.
    /// </summary>
    private bool SelectedJobsContainPause()
    {
      for (int i = 0; i < _pe.Records.Count; i++)
      {
        if (_pe.Records[i].Selected)
        {
          HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo sbi = GetBlockByID(_pe.Records[i].BlockID);
          if (sbi.Type.Value == (uint)EATLBlockType.eATLBlockPause || sbi.Type.Value == (uint)EATLBlockType.eSTEDAlignment)
            return true;
        }
      }
      return false;
    }

    /// <summary>
    /// The share test runs once before the loop because SetAFInfoForBlock changes modes as it goes;
    /// testing per block would give different answers part way through. Records whose block is no
    /// longer in the list are skipped.
    /// </summary>
    private void SubMenuItemBestFocusClick(object sender, EventArgs e)
    {
      SubControls.MenuCommand mc = sender as SubControls.MenuCommand;
      if (mc != null)
      {
        if ((int)mc.Tag == -1)
        {
          ShowExternalOffsetForm();
        }
        else
        {
          bool selected_jobs_share_afldm_mode = SelectedJobsShareAFLDMMode();
          for (int i = 0; i < _pe.Records.Count; i++)
          {
            if (_pe.Records[i].Selected)
            {
              HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo sbi = GetBlockByID(_pe.Records[i].BlockID);
              if (sbi != null)
              {
                SetAFInfoForBlock(sbi, mc, selected_jobs_share_afldm_mode);
              }
            }
          }
          // One update after all writes, so observers are notified once for the whole selection.
          SubjectManager.Update();
        }
      }
    }

    /// <summary>
    /// Shows SelectedBlock's offset in micrometres and writes the parsed value to every selected
    /// record's block. Parsing uses the current culture; text that fails to parse leaves all
    /// offsets unchanged and shows a message.
    /// </summary>
    private void ShowExternalOffsetForm()
    {
      try
      {
        FormValueInput f_input = new FormValueInput();
        f_input.Caption = "Offset";
        f_input.Unit = "";
        // The offset is held in metres and shown in micrometres. For example 2.5e-6 is shown as
        // 2.5, and the value typed in is divided by 1e6 again before it is stored.
        f_input.Value = (SelectedBlock.AF_Offset.Value * 1e6).ToString();
        f_input.Unit = "µm";
        f_input.StartPosition = FormStartPosition.CenterScreen;
        f_input.ShowDialog();
        if (f_input.DialogResult == DialogResult.OK)
        {
          double new_offset;
          if (double.TryParse(f_input.Value, out new_offset))
          {
            for (int i = 0; i < _pe.Records.Count; i++)
            {
              if (_pe.Records[i].Selected)
              {
                HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo sbi =
                  GetBlockByID(_pe.Records[i].BlockID);
                if (sbi != null)
                {
                  // Every selected block gets the same offset, even though the dialog only showed
                  // the offset of SelectedBlock.
                  sbi.AF_Offset.Value = new_offset / 1e6;
                }
              }
            }
            SubjectManager.Update();
          }
          else
          {
            VelmeTro.GUI.RALVONOMessageBox.Show(f_input.Value + " is not a valid offset value.", Application.ProductName);
          }
        }
      }
      catch (Exception e)
      {
        DebugTracer dt = new DebugTracer();
        dt.Write(e);
        dt.Trace();
      }
    }

    /// <summary>
    /// Linear search that returns the first entry with this block ID. A block referenced by more
    /// than one element yields its first element; an unknown ID yields null.
    /// </summary>
    private HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo GetBlockByID(uint BlockID)
    {
      foreach (HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo sbi in ATL.CurrentSequenceList)
      {
        if (sbi.BlockID.Value == BlockID)
          return sbi;
      }
      return null;
    }

    /// <summary>
    /// Element IDs name positions in the pattern, so this finds the exact entry a record stands
    /// for, unlike GetBlockByID.
    /// </summary>
    private HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo GetBlockByElementID(uint ElementID)
    {
      foreach (HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo sbi in ATL.CurrentSequenceList)
      {
        if (sbi.ElementID.Value == ElementID)
          return sbi;
      }
      return null;
    }

    /// <summary>
    /// Trigger values of -1 or below mean no trigger. Any exception while building the labels is
    /// traced, leaving whatever labels were already set.
    /// </summary>
    private void SetTriggerLabels(
      HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo sbi,
      NewPatternEditor.PatternEditor.Record rc)
    {
      try
      {
        if (sbi.TriggerIn.Value > -1)
          rc.LeftTriggerLabel = TriggerText(sbi.TriggerIn.Value);
        // A start output trigger is appended to the input trigger label with a comma, for example
        // "IN 1, OUT 2".
        if (sbi.OutTriggerOnStart.Value > -1)
          rc.LeftTriggerLabel += (rc.LeftTriggerLabel.Length > 0 ? ", " : "") + TriggerText(sbi.OutTriggerOnStart.Value);
        if (sbi.OutTriggerOnEnd.Value > -1)
          rc.RightTriggerLabel = TriggerText(sbi.OutTriggerOnEnd.Value);
        // The center label is used only for scan and widefield blocks; other types ignore
        // TriggerOut.
        if (sbi.Type.Value == (uint)EATLBlockType.eScan || sbi.Type.Value == (uint)EATLBlockType.eWidefield)
        {
          if (sbi.TriggerOut.Value > -1)
            rc.CenterTriggerLabel = TriggerText(sbi.TriggerOut.Value);
        }
        if (sbi.OutTriggerOnDelay.Value > -1)
        {
          // For pauses, the delay trigger replaces any left label that was set above.
          if (sbi.Type.Value == (uint)EATLBlockType.eATLBlockPause)
          {
            rc.LeftTriggerLabel = TriggerText(sbi.OutTriggerOnDelay.Value);
          }
        }
      }
      catch (Exception e)
      {
        DebugTracer dt = new DebugTracer();
        dt.Write(e);
        dt.Trace();
      }
    }

    /// <summary>
    /// Maps a trigger value to its short label, six inputs and eight outputs.
    /// </summary>
    private string TriggerText(int nTrigger)
    {
      switch ((ETriggerQualifier)nTrigger)
      {
        case ETriggerQualifier.eInTrigger1:
          return "IN 1";
        case ETriggerQualifier.eInTrigger2:
          return "IN 2";
        case ETriggerQualifier.eInTrigger3:
          return "IN 3";
        case ETriggerQualifier.eInTrigger4:
          return "IN 4";
        case ETriggerQualifier.eInTrigger5:
          return "IN 5";
        case ETriggerQualifier.eInTrigger6:
          return "IN 6";
        case ETriggerQualifier.eOutTrigger1:
          return "OUT 1";
        case ETriggerQualifier.eOutTrigger2:
          return "OUT 2";
        case ETriggerQualifier.eOutTrigger3:
          return "OUT 3";
        case ETriggerQualifier.eOutTrigger4:
          return "OUT 4";
        case ETriggerQualifier.eOutTrigger5:
          return "OUT 5";
        case ETriggerQualifier.eOutTrigger6:
          return "OUT 6";
        case ETriggerQualifier.eOutTrigger7:
          return "OUT 7";
        case ETriggerQualifier.eOutTrigger8:
          return "OUT 8";
        default:
          // Values outside the known inputs and outputs give an empty label.
          return "";
      }
    }

    /// <summary>
    /// Runs on a record click. It sends a select command only when the clicked block's element
    /// differs from the server's current selection, and does nothing if no block is selected or
    /// hovered.
    /// </summary>
    private void LDMJobClick()
    {
      if (SelectedBlock == null)
      {
        return;
      }

      _pe.Invalidate();
      if (SelectedBlock.ElementID.Value != ATL.CurrentSequenceList.CurrentSelectedElementID.Value)
      {
        int si = _pe.SelectedIndex;
        // Selection is not changed during a live scan. The previous index is restored and the view
        // redrawn so the editor matches the server.
        if (HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState.Value != (uint)EScanState.eScanContinuous)
        {
          HWServerConnection.Command_ATL_Sequence_SetCurrentSelectedElementID cmd =
            new HWServerConnection.Command_ATL_Sequence_SetCurrentSelectedElementID();
          cmd.BlockIDOfSequence = ATL.CurrentSequenceList.CurrentSequenceBlockID.Value;
          cmd.ElementID = SelectedBlock.ElementID.Value;
          cmd.Do();
        }
        else
        {
          _pe.SelectedIndex = si;
          DisplayPattern();
          RALVONOMessageBox.Show("Can not switch while live scan is running", ResLibrary.ResObj.Instance.GetString("ID_ServerInterface_MsgBox_HWServerUpdateError"));
        }
      }
    }

    /// <summary>
    /// Moves the element of SelectedBlock, which is the hovered record when there is one, to the
    /// given position in the current sequence.
    /// </summary>
    private void PatternEditor_RecordDrop(int BeforeIndex)
    {
      // Inform the server
      HWServerConnection.Command_ATL_Sequence_MoveElementTo cmd = new HWServerConnection.Command_ATL_Sequence_MoveElementTo();
      cmd.BlockIDOfSequence = ATL.CurrentSequenceList.CurrentSequenceBlockID.Value;
      cmd.MoveElementID = SelectedBlock.ElementID.Value;
      // BeforeIndex must not be negative, since casting a negative int to uint wraps to a very
      // large value.
      cmd.nTargetIndex = (uint)BeforeIndex;
      cmd.Do();
    }

    /// <summary>
    /// Reads SelectedBlock without a null test; its only caller, SetContextMenuVisibility, runs
    /// after PatternEditor_RecordMouseUp has checked SelectedBlock for null.
    /// </summary>
    private bool SelectedBlockIsDefaultBlock
    {
      get
      {
        return (HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.DefaultBlockID.Value ==
          SelectedBlock.BlockID.Value);
      }
    }

    /// <summary>
    /// Passes the block and the current ephys can-do mode to LDMHelper.IsValidSequence and returns
    /// its answer.
    /// </summary>
    private bool SelectedBlockIsPattern
    {
      get
      {
        return MacroInterface.LDMHelper.IsValidSequence(SelectedBlock, GUISubject.GUISubjectNode.Instance.ElectroPhysiologyCanDoMode.Value);
      }
    }

    /// <summary>
    /// MouseOverBlock is null when no record is hovered, and is passed to the helper as it is.
    /// </summary>
    private bool MouseOverBlockIsPattern
    {
      get
      {
        return MacroInterface.LDMHelper.IsValidSequence(MouseOverBlock, GUISubject.GUISubjectNode.Instance.ElectroPhysiologyCanDoMode.Value);
      }
    }

    /// <summary>
    /// The wizard entry shows only for one FCS block, at most one selected record, and the ATL UI
    /// mode.
    /// </summary>
    private void SetMenuCommandShowFCSVisibility()
    {
      bool show_it = false;
      if ((SelectedBlock != null) &&
        (SelectedBlock.Type.Value == (uint)EATLBlockType.eATLBlockFCS) &&
        (_pe.RecordSelectionCount < 2))
      {
        if (HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Value == (uint)EATLUIMode.eATLUIModeATL)
          show_it = true;
      }
      _MenuCommandShowFCSWizard.Visible = show_it;
    }

    /// <summary>
    /// Trigger is hidden for multiple selections, sequence blocks, ATL mode without matrix screener
    /// support, pauses on a system without confocal, and STED alignment blocks.
    /// </summary>
    private void SetMenuCommandTriggerVisibility()
    {
      bool invisible_for_mc = (ATL.ATLMode.Value == (uint)EATLUIMode.eATLUIModeATL)
          && (!CommonDataStructures.License.BaseLicenseHelper.HasLDMSupportInMatrixScreener());
      _MenuCommandTrigger.Visible = ((_pe.RecordSelectionCount < 2) &&
        (SelectedBlock.Type.Value != (uint)EATLBlockType.eATLBlockSequence)) &&
        (!invisible_for_mc);
      if ((SelectedBlock.Type.Value == (uint)EATLBlockType.eATLBlockPause) && !(HWServerConnection.ServerStateNode_Root.Instance.Confocal.CanDoConfocal.Value))
      {
        _MenuCommandTrigger.Visible = false;
      }
      if (SelectedBlock.Type.Value == (uint)EATLBlockType.eSTEDAlignment)
      {
        _MenuCommandTrigger.Visible = false;
      }
    }

    /// <summary>
    /// The focus entry needs a non auto focus block, at least one focus source, a selection, no
    /// pause in it, no hovered record and the required license. Subitems are then updated: Offset
    /// shows the current value, and a source is checked only when every selected job shares its
    /// mode and links to it.
    /// </summary>
    private void SetMenuCommandBestFocusVisibility()
    {
      bool invisible_for_mc = (ATL.ATLMode.Value == (uint)EATLUIMode.eATLUIModeATL)
          && (!CommonDataStructures.License.BaseLicenseHelper.HasLDMSupportInMatrixScreener());
      _MenuCommandBestFocus.Visible = (!SelectedBlock.IsAutoFocusOnStart.Value &&
        (_BestFocusJobs > 0) &&
        (_pe.RecordSelectionCount > 0) &&
        (SelectedBlock.Type.Value != (uint)EATLBlockType.eATLBlockSequence) &&
        (!SelectedJobsContainPause()) &&
        (MouseOverBlock == null)) &&
        (!invisible_for_mc);
      foreach (SubControls.MenuCommand mc in _MenuCommandBestFocus.MenuCommands)
      {
        if ((int)mc.Tag == -1)
          mc.Text = "OffSet: " + string.Format("{0:0.000} µm", SelectedBlock.AF_Offset.Value * 1e6);
        else
          mc.Checked = (uint)mc.TagExtended == SelectedBlock.AF_LinkBlockID.Value && SelectedJobsShareAFLDMMode() && SelectedJobsShareAFLDMLinkID();
      }
    }

    /// <summary>
    /// "Define Loop" needs a current sequence other than the LDM default pattern, a selection, no
    /// hovered record and, in ATL mode, matrix screener support.
    /// </summary>
    private void SetMenuCommandLoopVisibility()
    {
      bool invisible_for_mc = (ATL.ATLMode.Value == (uint)EATLUIMode.eATLUIModeATL)
          && (!CommonDataStructures.License.BaseLicenseHelper.HasLDMSupportInMatrixScreener());
      HWServerConnection.ServerStateNode_ATL_BlockInfo lbi = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequence;
      _MenuCommandDefineLoop.Visible =
        (lbi != null) && (lbi.BlockID.Value != HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.LDMDefaultPatternID.Value) &&
        (_pe.RecordSelectionCount > 0) && (MouseOverBlock == null) &&
        (!invisible_for_mc);
    }

    /// <summary>
    /// Each entry is set for the current selection and hover state just before the menu opens. An
    /// exception is traced and the menu still opens with whatever was set up to that point.
    /// </summary>
    private void SetContextMenuVisibility()
    {
      try
      {
        bool invisible_for_mc = (ATL.ATLMode.Value == (uint)EATLUIMode.eATLUIModeATL)
          && (!CommonDataStructures.License.BaseLicenseHelper.HasLDMSupportInMatrixScreener());
        SetMenuCommandTriggerVisibility();
        SetMenuCommandShowFCSVisibility();
        _MenuCommandRename.Visible = ((_pe.RecordSelectionCount < 2) && !SelectedBlockIsDefaultBlock);
        _MenuCommandChangePauseDuration.Visible = ((_pe.RecordSelectionCount < 2) &&
          (SelectedBlock.Type.Value == (uint)EATLBlockType.eATLBlockPause) && !invisible_for_mc);
        _MenuCommandSave.Visible = ((_pe.RecordSelectionCount < 2) &&
          (SelectedBlock.Type.Value != (uint)EATLBlockType.eATLBlockPause) && !invisible_for_mc);
        SetMenuCommandBestFocusVisibility();
        SetMenuCommandLoopVisibility();
        _MenuCommandRemove.Visible = _MenuCommandDelete.Visible = !SelectedBlockIsDefaultBlock && !invisible_for_mc;
        _MenuCommandRemove.Enabled = _MenuCommandDelete.Enabled = !SelectedBlockIsDefaultBlock && !HWServerConnection.ServerStateNode_Root.Instance.Acquire.IsNoneHWMode.Get()
          && !invisible_for_mc;
        // This overwrites the visibility set just above, so only the scan state and the pattern
        // test decide whether these entries show.
        _MenuCommandRemove.Visible = _MenuCommandDelete.Visible = (HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState.Value == (uint)EScanState.eScanIdle) ||
          !(SelectedBlockIsPattern || MouseOverBlockIsPattern);
      }
      catch (Exception e)
      {
        DebugTracer dt = new DebugTracer();
        dt.Write(e);
        dt.Trace();
      }
    }

    /// <summary>
    /// Only a right click with a block to act on opens the menu, placed at the current mouse
    /// position in tab coordinates.
    /// </summary>
    private void PatternEditor_RecordMouseUp(object sender, MouseEventArgs e)
    {
      if ((e.Button == MouseButtons.Right) && (SelectedBlock != null))
      {
        SetContextMenuVisibility();
        _ContextMenuRecord.Show(this, PointToClient(Control.MousePosition));
      }

    }

    /// <summary>
    /// Loop menu commands act on the selected loop in _pe.Loops.
    /// </summary>
    private void PatternEditor_LoopMouseUp(object sender, MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Right)
        _ContextMenuLoop.Show(this, PointToClient(Control.MousePosition));
    }

    /// <summary>
    /// Returns the list position of the element, which is also its record index in the editor, or
    /// -1 when the element is absent.
    /// </summary>
    private int GetElementIndexByID(uint ID)
    {
      for (int i = 0; i < ATL.CurrentSequenceList.Count; i++)
      {
        if ((ATL.CurrentSequenceList[i] as HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo).ElementID.Value == ID)
          return i;
      }
      return -1;
    }

    /// <summary>
    /// Marks the next creation as an append. The sequential entry also shows in stimulation-only
    /// mode here, and the camera entry is tested without CanDoSwitchToCamera.
    /// </summary>
    private void btnAppend_Click(object sender, EventArgs e)
    {
      _InsertButtonClicked = false;
      _MenuCommandAddSequential.Visible = ((SystemType == EDataSource.eDataSourceConfocal) && 
        (GUISubjectNode.Instance.ElectroPhysiologyCanDoMode.Value == CommonDataStructures.ECanDoModeEP.eModeEP_ephysFull)) ||
        (GUISubjectNode.Instance.ElectroPhysiologyCanDoMode.Value == CommonDataStructures.ECanDoModeEP.eModeEP_ephysStimulationOnly);
      bool b_confocal_support = HWServerConnection.ServerStateNode_Root.Instance.Confocal.CanDoConfocal.Value;
      bool b_camera_support = HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoCamera.Value;
      _MenuCommandAddConfocalJob.Visible = b_confocal_support;
      _MenuCommandAddCameraJob.Visible = (b_camera_support && (HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Value != (uint)EATLUIMode.eATLUIModeElectroPhysiology ||
        (GUISubjectNode.Instance.ElectroPhysiologyCanDoMode.Value == CommonDataStructures.ECanDoModeEP.eModeEP_ephysStimulationOnly)));
    }

    /// <summary>
    /// Marks the next creation as an insert; only the sequential entry's visibility is reset here.
    /// </summary>
    private void btnInsert_Click(object sender, EventArgs e)
    {
      _InsertButtonClicked = true;
      _MenuCommandAddSequential.Visible = ((SystemType == EDataSource.eDataSourceConfocal) && 
        (GUISubjectNode.Instance.ElectroPhysiologyCanDoMode.Value == CommonDataStructures.ECanDoModeEP.eModeEP_ephysFull)) ||
        (GUISubjectNode.Instance.ElectroPhysiologyCanDoMode.Value == CommonDataStructures.ECanDoModeEP.eModeEP_ephysStimulationOnly);
    }

    /// <summary>
    /// Loads a record file; whether it is inserted depends on _InsertButtonClicked as last set by
    /// Add or Insert.
    /// </summary>
    private void btnLoad_Click(object sender, EventArgs e)
    {
      AddRecordFromFile();
    }

    /// <summary>
    /// Hides the selected-record entry when nothing is selected, so only the pattern can be saved.
    /// </summary>
    private void btnSave_Click(object sender, EventArgs e)
    {
      _MenuCommandSaveSelectedRecord.Visible = (_pe.SelectedIndex > -1);
    }

    private void btnLoop_Click(object sender, EventArgs e)
    {
      // A selected loop is redefined over its own range. Only when no loop is selected is a new
      // loop built from the selected records.
      if (!RedefineLoop())
        DefineLoop();
    }

    /// <summary>
    /// Record indexes double as positions in the server list, so the first and last selected
    /// records give the loop's start and end blocks directly.
    /// </summary>
    private void DefineLoop()
    {
      HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo FirstBlock = null;
      HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo LastBlock = null;
      for (int i = 0; i < _pe.Records.Count; i++)
      {
        if (_pe.Records[i].Selected)
        {
          if (FirstBlock == null)
          {
            // The first selected record starts the loop and the last selected one ends it. With a
            // single selection, the loop spans just that record.
            FirstBlock = ATL.CurrentSequenceList[i] as HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo;
          }
          else
          {
            LastBlock = ATL.CurrentSequenceList[i] as HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo;
          }
        }
      }
      SetLoop(FirstBlock, LastBlock == null ? FirstBlock : LastBlock);
    }

    /// <summary>
    /// Only the first selected loop is redefined; the method returns true once it has handed that
    /// loop's start and end blocks to SetLoop.
    /// </summary>
    private bool RedefineLoop()
    {
      foreach (NewPatternEditor.PatternEditor.Loop lp in _pe.Loops)
      {
        if (lp.Selected)
        {
          SetLoop(
            ATL.CurrentSequenceList[lp.FirstRecordIndex] as HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo,
            ATL.CurrentSequenceList[lp.LastRecordIndex] as HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo);
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Defines a loop on the pattern for repeated execution
    /// </summary>
    private void SetLoop(HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo FirstBlock, HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo LastBlock)
    {
      // Asks for an execution count and parses it as an unsigned number, so negative or
      // non-numeric text shows an error and sends nothing.
      FormValueInput f_input = new FormValueInput();
      f_input.Caption = "Execution Count";
      f_input.Unit = "";
      f_input.StartPosition = FormStartPosition.CenterScreen;
      f_input.ShowDialog();
      if (f_input.DialogResult == DialogResult.OK)
      {
        uint newCount;
        if (uint.TryParse(f_input.Value, out newCount))
        {
          HWServerConnection.Command_ATL_Sequence_DefineLoopWithLoopCount cmd = new HWServerConnection.Command_ATL_Sequence_DefineLoopWithLoopCount();
          cmd.BlockIDOfSequence = ATL.CurrentSequenceList.CurrentSequenceBlockID.Value;
          cmd.LastLoopElementID = LastBlock.ElementID.Value;
          cmd.NextElementID = FirstBlock.ElementID.Value;
          // The dialog asks for an execution count, but the server stores a repeat count. Entering
          // 5 sends 4, and 0 or 1 both send 0. DisplayPattern adds the 1 back for ExecutionCount.
          cmd.RepeatCount = (newCount > 0) ? (newCount - 1) : 0;
          cmd.Do();
        }
        else
        {
          VelmeTro.GUI.RALVONOMessageBox.Show(f_input.Value + " is not a valid execution count.", Application.ProductName);
        }
      }
    }

    /// <summary>
    /// Asked from the editor at each access, so two reads in a row can differ if the mouse moves in
    /// between.
    /// </summary>
    private HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo MouseOverBlock
    {
      get
      {
        NewPatternEditor.PatternEditor.Record r = _pe.GetMouseOverRecord();
        if (r != null)
        {
          return GetBlockByElementID(r.ElementID);
        }
        return null;
      }
    }

    /// <summary>
    /// Context actions, drops and clicks all go through this property, so they act on the hovered
    /// record whenever there is one.
    /// </summary>
    internal HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo SelectedBlock
    {
      get
      {
        // A record under the mouse takes priority over the selection, so context menu actions
        // apply to the hovered record rather than the selected ones.
        if (MouseOverBlock != null)
        {
          return MouseOverBlock;
        }
        // The upper bound guards against a selection index left over from a list that has since
        // become shorter.
        if ((_pe.SelectedIndex > -1) && (_pe.SelectedIndex < ATL.CurrentSequenceList.Count))
        {
          return ATL.CurrentSequenceList[_pe.SelectedIndex] as HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo;
        }
        return null;
      }
    }

    /// <summary>
    /// Returns the list entry at a record index, or null if that entry is not a sequence block
    /// info.
    /// </summary>
    private HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo Block(int Index)
    {
      return ATL.CurrentSequenceList[Index] as HWServerConnection.ServerStateNode_ATL_SequenceBlockInfo;
    }

    /// <summary>
    /// Offers the block's name as the default file name and sends a save command with the block ID
    /// and chosen path. The record context menu also calls this with null arguments.
    /// </summary>
    private void SaveSelectedRecord_Click(object sender, EventArgs e)
    {
      // Create a save file dialog
      SaveFileDialog sd = new SaveFileDialog();
      sd.CheckPathExists = true;
      sd.InitialDirectory = AppEnvironment.GetUserSettingsPath();
      sd.Filter = "Record (*.ljb)|*.ljb";
      sd.FileName = SelectedBlock.Name.Value;
      if (sd.ShowDialog() == DialogResult.OK)
      {
        HWServerConnection.Command_ATL_Block_Save_From_XML cmd = new HWServerConnection.Command_ATL_Block_Save_From_XML();
        cmd.ID = SelectedBlock.BlockID.Value;
        cmd.FileName = sd.FileName;
        cmd.Do();
      }
    }

    private void SavePattern_Click(object sender, EventArgs e)
    {
      SavePattern();
    }

    /// <summary>
    /// Public so other code can save the whole pattern; it saves the block given to the
    /// constructor, not the selected record.
    /// </summary>
    public void SavePattern()
    {
      // Create a save file dialog
      SaveFileDialog sd = new SaveFileDialog();
      sd.CheckPathExists = true;
      sd.InitialDirectory = AppEnvironment.GetUserSettingsPath();
      sd.Filter = "Pattern (*.lrp)|*.lrp";
      sd.FileName = Text;
      if (sd.ShowDialog() == DialogResult.OK)
      {
        HWServerConnection.Command_ATL_Block_Save_From_XML cmd = new HWServerConnection.Command_ATL_Block_Save_From_XML();
        cmd.ID = _Pattern.BlockID.Value;
        cmd.FileName = sd.FileName;
        cmd.Do();
      }
    }

    /// <summary>
    /// Ignores whether a loop was found; with no selected loop nothing happens.
    /// </summary>
    private void RedefineLoop_Click(object sender, EventArgs e)
    {
      RedefineLoop();
    }

    /// <summary>
    /// Sends one remove command for each selected loop, keyed by the element ID of the loop's last
    /// record, where the server stores the loop.
    /// </summary>
    private void DeleteLoop_Click(object sender, EventArgs e)
    {
      foreach (NewPatternEditor.PatternEditor.Loop lp in _pe.Loops)
      {
        if (lp.Selected)
        {
          HWServerConnection.Command_ATL_Sequence_RemoveLoop cmd = new HWServerConnection.Command_ATL_Sequence_RemoveLoop();
          cmd.BlockIDOfSequence = ATL.CurrentSequenceList.CurrentSequenceBlockID.Value;
          cmd.LastLoopElementID = Block(lp.LastRecordIndex).ElementID.Value;
          cmd.Do();
        }
      }
    }

    /// <summary>
    /// Routes an Add menu choice: the two special values open a file or a record picker, and any
    /// other Tag creates a new block of that type.
    /// </summary>
    private void ContextMenuAdd_Click(object sender, EventArgs e)
    {
      // Tag must be a boxed uint and TagExtended a boxed int, as set by CreateMenuCommandADD, or
      // these unboxing casts throw.
      uint nBlockType = (uint)(sender as SubControls.MenuCommand).Tag;
      int nDataSource = (int)(sender as SubControls.MenuCommand).TagExtended;
      switch (nBlockType)
      {
        // The two sentinel values sit at the top of the uint range so they cannot collide with the
        // real block types passed as Tag.
        case ADD_RecordFromFile:
          AddRecordFromFile();
          break;
        case ADD_ExistingRecord:
          AddInsertExistingRecord();
          break;
        default:
          AddNewRecord(nBlockType, nDataSource);
          break;
      }
    }

    /// <summary>
    /// Inserts after the selected element when Insert was used last and a block is selected;
    /// otherwise it appends to the end of the current sequence.
    /// </summary>
    private void AddNewRecord(uint nBlockType, int nDataSource)
    {
      if (_InsertButtonClicked && (SelectedBlock != null))
      {
        HWServerConnection.Command_ATL_Sequence_InsertAndCreateBlock cmd = new HWServerConnection.Command_ATL_Sequence_InsertAndCreateBlock();
        cmd.BlockIDOfSequence = ATL.CurrentSequenceList.CurrentSequenceBlockID.Value;
        cmd.nDataSource = nDataSource;
        cmd.ElementAfterID = SelectedBlock.ElementID.Value;
        cmd.BlockType = nBlockType;
        cmd.Do();
      }
      else
      {
        HWServerConnection.Command_ATL_Sequence_AddAndCreateBlock cmd = new HWServerConnection.Command_ATL_Sequence_AddAndCreateBlock();
        cmd.BlockType = nBlockType;
        cmd.nDataSource = nDataSource;
        cmd.BlockIDOfSequence = ATL.CurrentSequenceList.CurrentSequenceBlockID.Value;
        cmd.Do();
      }
    }

    /// <summary>
    /// The file dialog accepts pattern, record and sequence files. The loaded block goes into the
    /// current sequence, after the selected element when inserting.
    /// </summary>
    private void AddRecordFromFile()
    {
      // Create an open file dialog
      OpenFileDialog od = new OpenFileDialog();
      od.CheckPathExists = true;
      od.FilterIndex = 1;
      od.RestoreDirectory = true;
      od.InitialDirectory = AppEnvironment.GetUserSettingsPath();
      od.Filter = "Live Data Mode (*.lrp; *.ljb; *.seq)|*.lrp; *.ljb; *.seq";
      if (od.ShowDialog() == DialogResult.OK)
      {
        HWServerConnection.Command_ATL_Block_Load_From_XML cmd = new HWServerConnection.Command_ATL_Block_Load_From_XML();
        cmd.ID = ATL.CurrentSequenceList.CurrentSequenceBlockID.Value;
        // ElementIDAfterLoadedBlock is set only when inserting. When appending it keeps its
        // default.
        if ((_InsertButtonClicked) && (SelectedBlock != null))
        {
          cmd.ElementIDAfterLoadedBlock = SelectedBlock.ElementID.Value;
        }
        cmd.FileName = od.FileName;
        cmd.CreateNewInstedOfReplace = 1;
        cmd.Do();
      }
    }

    /// <summary>
    /// Hands the selected index and the insert flag to the job selection panel, which then places
    /// the chosen existing record.
    /// </summary>
    private void AddInsertExistingRecord()
    {
      Modules.ModuleJobSelection j = new Modules.ModuleJobSelection(_pe.SelectedIndex, _InsertButtonClicked);
      j.FloatPanel(MainFrame.Instance, false);
    }

    /// <summary>
    /// Pauses get the pause trigger settings. STED alignment blocks get no dialog. Other blocks get
    /// the confocal job triggers for a confocal data source, the ephys widefield triggers for a
    /// camera in electrophysiology mode, and the widefield triggers otherwise.
    /// </summary>
    private void ShowTriggerDialog()
    {
      if (SelectedBlock.Type.Value == (uint)EATLBlockType.eATLBlockPause)
      {
        new Modules.ModuleEPPauseTriggerSettings(SelectedBlock).FloatPanel(MainFrame.Instance, true);
      }
      else
      {
        if (SelectedBlock.Type.Value == (uint)EATLBlockType.eSTEDAlignment)
        {
          return;
        }
        EATLUIMode mode = (EATLUIMode)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Get();
        if (SystemType == EDataSource.eDataSourceConfocal)
        {
          new Modules.ModuleEPJobTriggerSettings(SelectedBlock).FloatPanel(MainFrame.Instance, true);
        }
        else
        {
          if ((SystemType == EDataSource.eDataSourceCamera) && (mode == EATLUIMode.eATLUIModeElectroPhysiology))
          {
            new Modules.ModuleEPWidefieldTriggers(SelectedBlock).FloatPanel(MainFrame.Instance, true);
          }
          else
          {
            new Modules.ModuleWidefieldTriggers(SelectedBlock).FloatPanel(MainFrame.Instance, true);
          }
        }
      }
    }

    /// <summary>
    /// Switches the ATL sub mode to the FCS wizard, but only if the selected block is an FCS block.
    /// </summary>
    private void ShowFCSWizard()
    {
      if (SelectedBlock.Type.Value == (uint)EATLBlockType.eATLBlockFCS)
      {
        HWServerConnection.Command_ATL_SetSubMode cmd = new HWServerConnection.Command_ATL_SetSubMode();
        cmd.eATLSubMode = EATLUIMode.eATLUIModeWizardFCS;
        cmd.Do();
      }
    }

    /// <summary>
    /// Writes the new name straight into the block's node and then notifies observers; Cancel
    /// leaves the name unchanged.
    /// </summary>
    private void RenameRecord()
    {
      FormEnterName f = new FormEnterName();
      f.Text = "Rename Record";
      f.LabelText = "Name:";
      f.FileName = SelectedBlock.Name.Value;
      if (f.ShowDialog() == DialogResult.OK)
      {
        SelectedBlock.Name.Set(f.FileName);
        SubjectManager.Update();
      }
    }

    /// <summary>
    /// Removes elements from the current sequence only; the blocks themselves are left alone,
    /// unlike DeleteRecord.
    /// </summary>
    private void RemoveRecord()
    {
      if (ATL.CurrentSequenceList.Count > 0)
      {
        HWServerConnection.Command_ATL_Sequence_RemoveElement cmd = new HWServerConnection.Command_ATL_Sequence_RemoveElement();
        cmd.BlockIDOfSequence = ATL.CurrentSequenceList.CurrentSequenceBlockID.Value;
        // A hovered record is removed on its own. Otherwise every selected record is removed, one
        // command per element, using the same command object.
        if (MouseOverBlock != null)
        {
          cmd.ElementID = MouseOverBlock.ElementID.Value;
          cmd.Do();
        }
        else
        {
          for (int i = 0; i < _pe.Records.Count; i++)
          {
            if (_pe.Records[i].Selected)
            {
              cmd.ElementID = _pe.Records[i].ElementID;
              cmd.Do();
            }
          }
        }
      }
    }

    /// <summary>
    /// Asks for confirmation first. A hovered record is deleted on its own; otherwise each selected
    /// record's block is deleted, one command per record.
    /// </summary>
    private void DeleteRecord()
    {
      if (RALVONOMessageBox.Show("Delete selected Jobs ?", Application.ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
      {
        HWServerConnection.Command_ATL_Block_Delete cmd = new HWServerConnection.Command_ATL_Block_Delete();
        // Delete works on blocks by BlockID, not on elements, so it acts on the block itself
        // rather than only on its place in this pattern.
        if (MouseOverBlock != null)
        {
          cmd.ID = MouseOverBlock.BlockID.Value;
          cmd.Do();
        }
        else
        {
          for (int i = 0; i < _pe.Records.Count; i++)
          {
            if (_pe.Records[i].Selected)
            {
              cmd.ID = _pe.Records[i].BlockID;
              cmd.Do();
            }
          }
        }
      }
    }

    /// <summary>
    /// The dialog starts from the pause time truncated to whole seconds, and the new value is sent
    /// for the selected element of the current sequence.
    /// </summary>
    private void ChangePauseDuration()
    {
      FormTimeInput f = new FormTimeInput();
      f.Text = "Pause Duration";
      f.Seconds = (int)SelectedBlock.PauseTime.Value;
      f.StartPosition = FormStartPosition.CenterScreen;
      f.ShowDialog();
      if (f.DialogResult == DialogResult.OK)
      {
        HWServerConnection.Command_ATL_Sequence_SetWaitTimeForElement cmd = new HWServerConnection.Command_ATL_Sequence_SetWaitTimeForElement();
        cmd.BlockIDOfSequence = ATL.CurrentSequenceList.CurrentSequenceBlockID.Value;
        cmd.ElementID = SelectedBlock.ElementID.Value;
        cmd.WaitTime = f.Seconds;
        cmd.Do();
      }
    }

    private void ContextMenuRecord_Click(object sender, EventArgs e)
    {
      // Dispatch compares the menu text, so a caption here must match the string given to
      // CreateMenuCommandRecord. "Use Focus of" has no case here because its subitems have their
      // own handler.
      switch ((sender as SubControls.MenuCommand).Text)
      {
        case "Trigger": ShowTriggerDialog(); break;
        case "Show FCS Wizard": ShowFCSWizard(); break;
        case "Rename": RenameRecord(); break;
        case "Change Duration": ChangePauseDuration(); break;
        case "Save": SaveSelectedRecord_Click(null, null); break;
        case "Remove": RemoveRecord(); break;
        case "Delete": DeleteRecord(); break;
        case "Define Loop": DefineLoop(); break;
      }
    }

  }
}
