/*
 * Builds a WinForms panel for viewing and editing filter wheel positions. It holds a wheel
 * control, a grid with each position's name and X/Y pixel shift, a settings box for the selected
 * position, four arrow buttons, and a wizard or accept button. The data comes from the server
 * state tree's filter wheel list, and an observer registered on each position's entries refreshes
 * the grid and the settings box when they change. A selection made in the grid or on the wheel
 * ends up in the wheel's SelectedIndex. The wheel's handler then stores it in the optional
 * current-position entry, refreshes the settings, raises EventFilterIndexChanged and points the
 * viewer at channel 0 plus the selected channel. Names are written to the server node on submit
 * and shifts on Accept, while the arrow buttons step the shown shift and attach it to the selected
 * image.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using SoftwarePatterns;
using VelmeTro.GUI;
using VelmeTro.SubControls;
using LASLife.Controls;
using ResLibrary;
using GUISubject;
using GUILogic;
using HWServerConnection;
using CommonDataStructures;
using CommonDataStructures.Attachments;
using TaldeVel;
namespace LASLife.Modules
{
  public class ModuleFilterWheel : LMSControlPanel
  {
    #region Control Elements
    /// <summary>
    /// Receives change notifications for every registered server entry and calls OnUpdateObserver;
    /// it is owned here and disposed in Dispose.
    /// </summary>
    IObserver m_Observer;
    protected RALVONOFrameLabel m_PanelButtons;
    /// <summary>
    /// Shared entry holding the selected filter index; it stays null when the parameterless
    /// constructor is used, so code that writes to it checks for null first.
    /// </summary>
    protected ITSubjectEntry<int> m_CurrentFilterPos;
    protected RALVONOFrameLabel	m_FrameLabelFiltersList;
    protected RALVONOFrameLabel m_FrameLabelFilterSettings;
    protected FilterWheelControl m_FilterWheel;
    protected LMSLabel m_LabelPosition;
    protected LMSLabel m_LabelName;
    protected LMSLabel m_LabelXPixelShift;
    protected LMSLabel m_LabelYPixelShift;
    protected RALVONOTextBox m_TB_Pos;
    protected RALVONOTextBox m_TB_XShift;
    protected RALVONOTextBox m_TB_YShift;
    protected RALVONOTextBox m_TB_FilterName;
    protected LMSButton m_BtnOk;
    protected LMSButton m_BtnAccept;
    protected ModuleGridControl m_Grid;
    protected ToolBarBtn m_BtnShiftLeft;
    protected ToolBarBtn m_BtnShiftRight;
    protected ToolBarBtn m_BtnShiftUp;
    protected ToolBarBtn m_BtnShiftDown;
    #endregion

    #region events

    public event EventHandler EventOpenWizardButtonClick;
    public event EventHandler EventFilterIndexChanged;
    public event EventHandler EventShiftLeft;
    public event EventHandler EventShiftUp;
    public event EventHandler EventShiftRight;
    public event EventHandler EventShiftDown;
    #endregion // events

    #region constructors
    /// <summary>
    /// Registers the observer on each filter position before Init, because RegisterEntries needs
    /// m_Observer to exist.
    /// </summary>
    public ModuleFilterWheel()
    {
      LinkHelp("DLG_process_image_alignment_filter_settings.html");
      m_Observer = SubjectManager.CreateObserver("ModuleFilterWheel");
      m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
      RegisterEntries();
      Init();
    }
    /// <summary>
    /// The order matters: the observer must exist before it registers the entry, and Init must
    /// create m_FilterWheel before its SelectedIndex is set from the entry's current value.
    /// </summary>
    public ModuleFilterWheel(ITSubjectEntry<int> CurrentFilterPos)
    {

      m_CurrentFilterPos = CurrentFilterPos;

      m_Observer = SubjectManager.CreateObserver("ModuleFilterWheel");
      m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);

      m_Observer.Register(m_CurrentFilterPos);

      RegisterEntries();
      Init();

      this.m_FilterWheel.SelectedIndex = m_CurrentFilterPos.Get();

    }
    #endregion

    #region Disposing
    /// <summary>
    /// The observer is disposed and then set to null, so a second Dispose call skips it.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (m_Observer != null)
        {
          m_Observer.Dispose();
          m_Observer = null;
        }
      }
      base.Dispose(disposing);
    }
    #endregion

    #region Creation Management
    /// <summary>
    /// CreateModules must run first because the three update calls read and write the wheel and the
    /// grid. UpdateFilterGridUI creates the cells before UpdateFilterSettings fills them.
    /// </summary>
    void Init()
    {
      Name = "ModuleFilter";
      CaptionLine = true;
      Text = "Filter Wheel";

      CreateModules();
      this.UpdateFilterWheelUI();
      this.UpdateFilterGridUI();
      this.UpdateFilterSettings();
    }

    /// <summary>
    /// Each position's shift, position and name entries are registered, so a server change to any
    /// of them triggers OnUpdateObserver. This covers only the positions present in the list at
    /// construction.
    /// </summary>
    void RegisterEntries()
    {
      foreach (ServerStateNode_ASIFilterPos node in ServerStateNode_Root.Instance.Camera.ChannelList.ASIFilterWheel.ASIFilterPosList)
      {
        m_Observer.Register(node.PixelShiftX);
        m_Observer.Register(node.PixelShiftY);
        m_Observer.Register(node.Position);
        m_Observer.Register(node.Name);
      }
      m_Observer.Register(GUISubject.GUISubjectNode.Instance.ConfigModuleDataList);
    }

    #endregion

    #region observer handling
    /// <summary>
    /// Settings are refreshed on every notification. The wheel selection is moved only when the
    /// current-position entry is among the changed entries.
    /// </summary>
    void OnUpdateObserver(Object sender, EventArgs e)
    {
      this.UpdateFilterSettings();
      if (m_Observer.HasEntryChanged(m_CurrentFilterPos))
      {
        m_FilterWheel.SelectedIndex = (int)m_CurrentFilterPos.Get();
      }
    }

    /// <summary>
    /// Replaces the placeholder count of 7 set in CreateModules with the real number of positions.
    /// </summary>
    void UpdateFilterWheelUI()
    {
      var filterWheel = ServerStateNode_Root.Instance.Camera.ChannelList.ASIFilterWheel;
      this.m_FilterWheel.FilterCount = filterWheel.ASIFilterPosList.Count;
    }

    /// <summary>
    /// Builds one row per filter position with three columns for name, X shift and Y shift, all
    /// starting as empty text.
    /// </summary>
    void UpdateFilterGridUI()
    {
      var filterWheel = ServerStateNode_Root.Instance.Camera.ChannelList.ASIFilterWheel;
      var filterCount = filterWheel.ASIFilterPosList.Count;
      
        
      this.m_Grid.CreateCells(filterCount, 3, "");
      this.m_Grid.SetHeaderText_X(0, "Name");
      this.m_Grid.SetHeaderText_X(1, "X-PixelShift");
      this.m_Grid.SetHeaderText_X(2, "Y-PixelShift");
    }


    /// <summary>
    /// Nothing is filled in when the wheel is not available, so the grid keeps the empty cells from
    /// UpdateFilterGridUI. Rows are labelled from 1, so index 0 shows as "1". Only the row matching
    /// the wheel's SelectedIndex copies its values into the settings text boxes and is marked
    /// selected in the grid.
    /// </summary>
    void UpdateFilterSettings()
    {
      var filterWheel = ServerStateNode_Root.Instance.Camera.ChannelList.ASIFilterWheel;

      bool isFilterAvaliable = filterWheel.CanDoASIFilterWheel.Get();

      if (!isFilterAvaliable)
        return;

      for (int i = 0; i < filterWheel.ASIFilterPosList.Count; i++)
      {
        ServerStateNode_ASIFilterPos node = (ServerStateNode_ASIFilterPos)filterWheel.ASIFilterPosList[i];

        int pos = (int)node.Position.Get();
        string name = (string)node.Name.Get();
        int XShift = (int)node.PixelShiftX.Get();
        int YShift = (int)node.PixelShiftY.Get();
        this.m_Grid.SetHeaderText_Y(i, (i+1).ToString());
        this.m_Grid.SetTextAt(i, 0, name);
        this.m_Grid.SetTextAt(i, 1, XShift.ToString());
        this.m_Grid.SetTextAt(i, 2, YShift.ToString());

        if (this.m_FilterWheel.SelectedIndex == i)
        {
          this.m_TB_Pos.Text = (i+1).ToString();
          this.m_TB_FilterName.Text = name;
          this.m_TB_XShift.Text = XShift.ToString();
          this.m_TB_YShift.Text = YShift.ToString();
          m_Grid.SetRowSelectedState(i, true);
        }
      }
    }

    /// <summary>
    /// Creates and lays out every child control. The settings box, list frame and button panel are
    /// positioned relative to the wheel and to each other, so they must be created in this order.
    /// </summary>
    void CreateModules()
    {
      //
      //Create the wheel
      //
      m_FilterWheel = new FilterWheelControl();
      m_FilterWheel.Name = "ConfigFilterWheelControl";
      m_FilterWheel.Anchor = AnchorStyles.Top | AnchorStyles.Left;
      m_FilterWheel.Location = new Point(20, 50);
      m_FilterWheel.Size=new Size(220,220);
      m_FilterWheel.SelectedIndexChanged+=new EventHandler(OnFilterWheelSelectedIndexChanged);
      m_FilterWheel.FilterCount = 7;
      this.Controls.Add(m_FilterWheel);
      #region GroupBox
      m_LabelPosition = new LMSLabel();
      m_LabelName = new LMSLabel();
      m_LabelXPixelShift = new LMSLabel();
      m_LabelYPixelShift = new LMSLabel();
      m_TB_XShift = new RALVONOTextBox();
      m_TB_YShift = new RALVONOTextBox();
      m_TB_FilterName = new RALVONOTextBox();
      m_TB_Pos = new RALVONOTextBox();

      m_LabelPosition.Text = "Pos:";
      m_LabelPosition.Location = new Point(10, 20);
      m_LabelPosition.Size = new Size(40, 20);

      m_LabelName.Text = "Name:";
      // Each label sits 10 pixels below the bottom of the one above it; with 20-pixel labels the
      // rows start at 20, 50, 80 and 110.
      m_LabelName.Location = new Point(10, m_LabelPosition.Bottom + 10);
      m_LabelName.Size = new Size(40, 20);

      m_LabelXPixelShift.Text = "X-Shift:";
      m_LabelXPixelShift.Location = new Point(10, m_LabelName.Bottom + 10);
      m_LabelXPixelShift.Size = new Size(40, 20);

      m_LabelYPixelShift.Text = "Y-Shift:";
      m_LabelYPixelShift.Location = new Point(10, m_LabelXPixelShift.Bottom + 10);
      m_LabelYPixelShift.Size = new Size(40, 20);

      m_TB_Pos.Location = new Point(50, m_LabelPosition.Location.Y); 
      m_TB_Pos.Size = new Size(40, 32);
      // The position box only displays the 1-based index of the selected row, so it cannot be
      // edited.
      m_TB_Pos.ReadOnly = true;

      m_TB_FilterName.Location = new Point(50, m_LabelName.Location.Y); 
      m_TB_FilterName.Size = new Size(100, 32);
      m_TB_FilterName.TextSubmitted+=new EventHandler(OnFilterNameSubmitted);

      m_TB_XShift.Location = new Point(50, m_LabelXPixelShift.Location.Y);
      m_TB_XShift.Size = new Size(40, 32);
      m_TB_XShift.ReadOnly = false;
      m_TB_XShift.TextSubmitted+=new EventHandler(On_X_ShiftSubmitted);

      m_TB_YShift.Location = new Point(50, m_LabelYPixelShift.Location.Y);
      m_TB_YShift.Size = new Size(40, 32);
      m_TB_YShift.ReadOnly = false;
      m_TB_YShift.TextSubmitted+=new EventHandler(On_Y_ShiftSumitted);
      //
      //main FrameLabel
      //
      m_FrameLabelFilterSettings = new RALVONOFrameLabel();
      m_FrameLabelFilterSettings.Name = "FrameLabelFilterSettings";
      m_FrameLabelFilterSettings.Text = "Filter Settings";
      m_FrameLabelFilterSettings.Anchor = AnchorStyles.Top | AnchorStyles.Left;
      // The width is the name box's right edge plus a 10-pixel margin (50 + 100 + 10 = 160), and
      // the height reaches 10 pixels below the last text box.
      m_FrameLabelFilterSettings.Size = new Size(m_TB_FilterName.Right + 10, m_TB_YShift.Bottom + 10);
      // Centres the box under the wheel, 50 pixels below it: 20 + (220 - 160) / 2 = 50.
      m_FrameLabelFilterSettings.Location = new Point(m_FilterWheel.Left+(m_FilterWheel.Width-m_FrameLabelFilterSettings.Width)/2, m_FilterWheel.Bottom + 50);

      m_FrameLabelFilterSettings.Controls.Add(m_LabelPosition);
      m_FrameLabelFilterSettings.Controls.Add(m_LabelName);    
      m_FrameLabelFilterSettings.Controls.Add(m_LabelXPixelShift);
      m_FrameLabelFilterSettings.Controls.Add(m_LabelYPixelShift);

      m_FrameLabelFilterSettings.Controls.Add(m_TB_FilterName);
      m_FrameLabelFilterSettings.Controls.Add(m_TB_XShift);
      m_FrameLabelFilterSettings.Controls.Add(m_TB_YShift);
      m_FrameLabelFilterSettings.Controls.Add(m_TB_Pos);

      this.Controls.Add(m_FrameLabelFilterSettings);
      #endregion
      #region FilterList
      //
      //Create the Filterlist
      //
      m_FrameLabelFiltersList = new RALVONOFrameLabel();
      m_FrameLabelFiltersList.Name = "FrameLabelFiltersList";
      m_FrameLabelFiltersList.Text = "Filter List";
      m_FrameLabelFiltersList.Anchor = AnchorStyles.Top | AnchorStyles.Left;
      m_FrameLabelFiltersList.Location = new Point(m_FilterWheel.Right+50, 50);
      // This first size is provisional; ResizeModules sets the final width and later fits the
      // height to the grid.
      m_FrameLabelFiltersList.Size = new Size(base.Width - m_FrameLabelFiltersList.Location.X - 20, m_FrameLabelFilterSettings.Bottom - 50);

      #endregion
      #region ButtonPanel
      m_PanelButtons = new RALVONOFrameLabel();
      m_PanelButtons.Anchor = AnchorStyles.Top | AnchorStyles.Left;
      // The arrow panel takes the settings box's size and top edge and is aligned with the left
      // edge of the filter list.
      m_PanelButtons.Size = m_FrameLabelFilterSettings.Size;
      m_PanelButtons.Location = new Point(m_FrameLabelFiltersList.Left, m_FrameLabelFilterSettings.Top);
      m_PanelButtons.Text = "Adjust Pixel Shift";

      m_BtnShiftLeft = new ToolBarBtn();
      m_BtnShiftLeft.Click += new EventHandler(OnShiftButtonClicked);
      // Each arrow button stores its direction in Tag, so one handler, OnShiftButtonClicked,
      // serves all four buttons.
      m_BtnShiftLeft.Tag = (object)EShiftDirection.eLeft;
      m_BtnShiftLeft.Image = (Image)ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_ARROWLEFT_24x24");

      m_BtnShiftUp = new ToolBarBtn();
      m_BtnShiftUp.Click += new EventHandler(OnShiftButtonClicked);
      m_BtnShiftUp.Tag = (object)EShiftDirection.eUp;
      m_BtnShiftUp.Image = (Image)ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_ARROWUP_24x24");

      m_BtnShiftRight = new ToolBarBtn();
      m_BtnShiftRight.Click += new EventHandler(OnShiftButtonClicked);
      m_BtnShiftRight.Tag = (object)EShiftDirection.eRight;
      m_BtnShiftRight.Image = (Image)ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_ARROWRIGHT_24x24");

      m_BtnShiftDown = new ToolBarBtn();
      m_BtnShiftDown.Click += new EventHandler(OnShiftButtonClicked);
      m_BtnShiftDown.Tag = (object)EShiftDirection.eDown;
      m_BtnShiftDown.Image = (Image)ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_ARROWDOWN_24x24");

      Rectangle clientRect = m_PanelButtons.ClientRectangle;

      // Shrinks the panel's client area by 20 pixels on each side and then moves it to (20, 27);
      // the four arrows are placed inside this area.
      clientRect.Inflate(-20, -20);
      clientRect.Location = new Point(20, 27);

      // i centres the Up and Down buttons horizontally, and j centres the Left and Right buttons
      // vertically, forming a cross. For example, a 120-pixel wide area with a 30-pixel button
      // gives i = 20 + 45 = 65.
      int i = clientRect.Left + (clientRect.Width - m_BtnShiftUp.Width) / 2;
      int j = clientRect.Top + (clientRect.Height - m_BtnShiftLeft.Height) / 2;

      m_BtnShiftLeft.Location = new Point(clientRect.Left, j);
      m_BtnShiftUp.Location = new Point(i, clientRect.Top);
      m_BtnShiftRight.Location = new Point(clientRect.Right - m_BtnShiftRight.Width, j);
      m_BtnShiftDown.Location = new Point(i, clientRect.Bottom - m_BtnShiftDown.Height);

      m_PanelButtons.Controls.Add(m_BtnShiftLeft);
      m_PanelButtons.Controls.Add(m_BtnShiftUp);
      m_PanelButtons.Controls.Add(m_BtnShiftRight);
      m_PanelButtons.Controls.Add(m_BtnShiftDown);
      this.Controls.Add(m_PanelButtons);
      #endregion

      m_Grid = new ModuleGridControl();
      m_Grid.Location = new Point(10,25);
      m_Grid.TopLeftText = "Position";
      m_Grid.ResizableCells = false;
      m_Grid.EventRowIndexChanged+=new EventHandler(m_Grid_EventRowIndexChanged);
      m_FrameLabelFiltersList.Controls.Add(m_Grid);
      this.Controls.Add(m_FrameLabelFiltersList);
      //
      //ok button
      //
      m_BtnOk = new LMSButton();
      m_BtnOk.Text = "Calibration Wizard";
      m_BtnOk.Width = 120;
      // Both buttons use OnOkBtnClick, which tells them apart by sender.
      m_BtnOk.Click+=new EventHandler(OnOkBtnClick);
      m_BtnOk.Anchor = AnchorStyles.Top | AnchorStyles.Left;
      //
      //accept button
      //
      m_BtnAccept = new LMSButton();
      m_BtnAccept.Text = "Accept Values";
      m_BtnAccept.Width = 120;
      m_BtnAccept.Click+=new EventHandler(OnOkBtnClick);
      m_BtnAccept.Anchor = AnchorStyles.Top | AnchorStyles.Left;
      //
      this.Controls.Add(m_BtnOk);
      this.Controls.Add(m_BtnAccept);
      // This runs last because a change in height raises OnResize, and ResizeModules then needs
      // the list, grid and buttons to exist already.
      this.Height = m_FrameLabelFilterSettings.Bottom + 20;
    }
    #region Resize
 
    void ResizeModules()
    {
    // The list first gets its full width so the grid's maximum size can be derived from it. Once
    // the grid has resized, the list is shrunk again to end 10 pixels below the grid.
    m_FrameLabelFiltersList.Size = new Size(base.Width - m_FrameLabelFiltersList.Location.X - 20, m_FrameLabelFilterSettings.Bottom - 50);
    this.m_Grid.SizeMax = new Size(m_FrameLabelFiltersList.Width-20,m_FrameLabelFilterSettings.Bottom-100);

    // Column width splits the list width evenly across the data columns plus the row-header
    // column, e.g. 420 px wide and 3 columns gives (420-20)/4 = 100.
    // A list narrower than its margin (the module before its first layout) gives columns of no
    // width, as a window of negative size has none.
    int columnWidth = Math.Max(0, (int)((m_FrameLabelFiltersList.Width-20)/(m_Grid.ColumnNumber+1)));
    // The same width is used for the data columns and the row-header column, which is why the
    // divisor includes the extra column.
    this.m_Grid.WidthCell = columnWidth;
    this.m_Grid.YHeaderWidth = columnWidth;
    m_FrameLabelFiltersList.Size = new Size(base.Width - m_FrameLabelFiltersList.Location.X - 20, m_Grid.Bottom+10);

      //
      //single buttons
      //
      m_BtnAccept.Location = m_BtnOk.Location = new Point(m_FrameLabelFiltersList.Right - m_BtnOk.Width, 
                                                           m_FrameLabelFilterSettings.Bottom - m_BtnOk.Height);
    }
    protected override void OnResize(EventArgs e)
    {
      base.OnResize(e);
      this.ResizeModules();
    }
    #endregion

    #endregion

    #region Event Handling

    /// <summary>
    /// A selected index is stored in the shared entry only when it is within the position list and
    /// the entry exists. The settings refresh, the event and the viewer switch run in every case.
    /// </summary>
    void OnFilterWheelSelectedIndexChanged(Object sender, EventArgs e)
    {
      var filterWheel = ServerStateNode_Root.Instance.Camera.ChannelList.ASIFilterWheel;
      if ((m_CurrentFilterPos != null) && (m_FilterWheel.SelectedIndex >= 0) && (m_FilterWheel.SelectedIndex < filterWheel.ASIFilterPosList.Count))
      {
        m_CurrentFilterPos.Set(m_FilterWheel.SelectedIndex);
        m_Observer.Update();
      }

      this.UpdateFilterSettings();
      this.OnFilterIndexChanged();
    }

    /// <summary>
    /// Name edits are written only when the wheel is available and a valid position is selected.
    /// The grid cell is updated directly so it matches the new name at once. Any exception from
    /// setting the name is swallowed, so a failed write leaves both the node and the grid
    /// unchanged.
    /// </summary>
    void OnFilterNameSubmitted(object sender, EventArgs e)
    {
      var filterWheel = ServerStateNode_Root.Instance.Camera.ChannelList.ASIFilterWheel;

      bool isFilterAvaliable = filterWheel.CanDoASIFilterWheel.Get();

      if (!isFilterAvaliable)
        return;

      RALVONOTextBox tb = (RALVONOTextBox)sender;
      try
      {
        if ((m_FilterWheel.SelectedIndex >= 0) && (m_FilterWheel.SelectedIndex < filterWheel.ASIFilterPosList.Count))
        {
          ServerStateNode_ASIFilterPos node = (ServerStateNode_ASIFilterPos)filterWheel.ASIFilterPosList[m_FilterWheel.SelectedIndex];

          node.Name.Set(tb.Text);
          m_Grid.SetTextAt(m_FilterWheel.SelectedIndex, 0, tb.Text);
        
          m_Observer.Update();
        }
      }
      catch
      {
      }

    }

    void On_X_ShiftSubmitted(object sender, EventArgs e)
    { }
    void On_Y_ShiftSumitted(object sender, EventArgs e)
    { }



    /// <summary>
    /// The grid only forwards its row to the wheel, so the wheel's SelectedIndex remains the single
    /// place the selection is held.
    /// </summary>
    void m_Grid_EventRowIndexChanged(object sender, EventArgs e)
    {
      m_FilterWheel.SelectedIndex = m_Grid.SelectedRowIndex;
    }

    /// <summary>
    /// The wizard button only raises EventOpenWizardButtonClick. The accept button writes both text
    /// box values to the selected position's server node. If either text is not an integer,
    /// Convert.ToInt32 throws, the catch ignores it, and neither shift is written.
    /// </summary>
    void OnOkBtnClick(object sender, EventArgs e)
    {
      LMSButton btn = (LMSButton)sender;

      if (btn.Equals(m_BtnOk))
      {
        if (EventOpenWizardButtonClick != null)
        {
          EventOpenWizardButtonClick(this,new EventArgs());
        }
      }

      if (btn.Equals(m_BtnAccept))
      {
        try
        {
          var filterWheel = ServerStateNode_Root.Instance.Camera.ChannelList.ASIFilterWheel;
          if ((m_FilterWheel.SelectedIndex >= 0) && (m_FilterWheel.SelectedIndex < filterWheel.ASIFilterPosList.Count))
          {
            ServerStateNode_ASIFilterPos node = (ServerStateNode_ASIFilterPos)filterWheel.ASIFilterPosList[m_FilterWheel.SelectedIndex];
            int xShift = Convert.ToInt32(m_TB_XShift.Text);
            int yShift = Convert.ToInt32(m_TB_YShift.Text);
        
            node.PixelShiftX.Set(xShift);
            node.PixelShiftY.Set(yShift);
            
            SubjectManager.Update();
          }
        }
        catch
        {

        }
      }
    }

    /// <summary>
    /// Listeners are notified before the viewer is switched to overlay channel 0 with the selected
    /// filter's channel.
    /// </summary>
    private void OnFilterIndexChanged()
    {
      if (EventFilterIndexChanged != null)
      {
        EventFilterIndexChanged(this,new EventArgs());
      }

      this.SwitchViewerToChannels(0, this.m_FilterWheel.SelectedIndex);
    }
    #endregion //end event handling

    #region public Properties

    /// <summary>
    /// Showing the wizard button hides the accept button, because they occupy the same spot. Hiding
    /// it does not show the accept button again.
    /// </summary>
    public bool WizardButtonVisibility
    {
      get
      {
      return m_BtnOk.Visible;
      }
      set
      {
      //Wizardbutton
      m_BtnOk.Visible = value;
      if (value==true)
      {
        m_BtnAccept.Visible = false;
      }
      }
    }

    /// <summary>
    /// The reverse of WizardButtonVisibility: showing the accept button hides the wizard button,
    /// and hiding it changes nothing else.
    /// </summary>
    public bool AcceptButtonVisibility
    {
      get
      {
        return m_BtnAccept.Visible;
      }
      set
      {
        m_BtnAccept.Visible = value;
        if (value==true)
        {
          m_BtnOk.Visible = false;
        }
      }
    }

    /// <summary>
    /// Hides or shows the whole settings box, including its labels and text boxes.
    /// </summary>
    public bool FilterSettingsVisibility
    {
      get
      {
        return m_FrameLabelFilterSettings.Visible;
      }
      set
      {
        m_FrameLabelFilterSettings.Visible = value;
      }
    }

    public bool ShiftButtonsVisibility
    {
      get
      {
      return m_PanelButtons.Visible;
      }
      set
      {
      m_PanelButtons.Visible = value;
      }
    }

    public string OK_ButtonText
    {

      set
      {
        m_BtnOk.Text = value;
      }
    }
    #endregion //public Properties

    #region Private methods
    /// <summary>
    /// Works on the shift values shown in the text boxes rather than on the server node, and stops
    /// if either box does not hold an integer. Left and Right change X by one, Up adds one to Y and
    /// Down subtracts one. For example, X=3 and Y=-2 with Up gives (3, -1). The new values go back
    /// into the text boxes and onto the selected image; the server node is updated only by Accept.
    /// </summary>
    void OnShiftButtonClicked(object sender, EventArgs e)
    {
      ToolBarBtn btn = (ToolBarBtn)sender;
      EShiftDirection dir = (EShiftDirection)btn.Tag;

      int XShift;
      int YShift;
      if (!int.TryParse(m_TB_XShift.Text, out XShift) || !int.TryParse(m_TB_YShift.Text, out YShift))
        return;

      switch (dir)
      {
        case EShiftDirection.eLeft:
        {
          XShift -= 1;
          if (EventShiftLeft != null)
          {
            EventShiftLeft(this,e); 
          }
        }
          break;
        case EShiftDirection.eUp:
        {
          YShift += 1;
          if (EventShiftUp != null)
          {
            EventShiftUp(this,e); 
          }
        }
          break;
        case EShiftDirection.eRight:
        {
          XShift += 1;
          if (EventShiftRight != null)
          {
            EventShiftRight(this,e);
          }
        }
          break;
        case EShiftDirection.eDown:
        {
          YShift -= 1;
          if (EventShiftDown != null)
          {
            EventShiftDown(this,e);
          }
        }
          break;
      }

      m_TB_XShift.Text = XShift.ToString();
      m_TB_YShift.Text = YShift.ToString();

      this.WritePixelShiftToImage(m_FilterWheel.SelectedIndex, new Point(XShift, YShift));
    }

    /// <summary>
    /// The attachment object starts empty and is filled by GetAttachment. An image without shifts
    /// gets an array with one (0, 0) point per channel. An out-of-range index leaves the array
    /// unchanged, but it is still attached back to the image.
    /// </summary>
    private void WritePixelShiftToImage(int channelIndex, Point pixelShift)
    {
      ChannelPixelShiftsAttachment channelPixelShiftAttachment = new ChannelPixelShiftsAttachment();

      // Get the currently selected image
      DMImage syncChannelTargetImage = GUISubject.DataManager.RetrieveImage(GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID.Get());

      if (syncChannelTargetImage != null)
      {
        // Get the shifts array attached to the current image
        syncChannelTargetImage.GetAttachment(channelPixelShiftAttachment);

        // In case the image doesn't have any PixelShifts we initialise a new one with default values
        if (channelPixelShiftAttachment.PixelShiftArray.Length == 0)
        {
          // The array is sized by the image's channel count, so channel indexes map directly to
          // filter positions.
          channelPixelShiftAttachment.PixelShiftArray = new System.Drawing.Point[syncChannelTargetImage.GetImageDescription().NumberOfChannels];
        }

        // Set the Point to the specific index
        if (channelIndex >= 0 && channelIndex < channelPixelShiftAttachment.PixelShiftArray.Length)
        {
          channelPixelShiftAttachment.PixelShiftArray[channelIndex] = pixelShift;
        }

        // Attach the PixelShift Attachment to the image.  
        syncChannelTargetImage.SetAttachment(channelPixelShiftAttachment, true);
      }
    }

    /// <summary>
    /// Builds an active-channel bit mask from both indexes. For example, channels 0 and 2 give 1 |
    /// 4 = 5, and 0 with 0 gives 1. The viewer is changed only when both indexes are below the
    /// selected image's channel count.
    /// </summary>
    private void SwitchViewerToChannels(int firstChannelIndex, int secondChannelIndex)
    {
      DMImage selectedImage = GUISubject.DataManager.RetrieveImage(GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID.Get());
      if (selectedImage != null && 
           firstChannelIndex < selectedImage.GetImageDescription().NumberOfChannels && 
           secondChannelIndex < selectedImage.GetImageDescription().NumberOfChannels)
      {

        LASLife.Viewer.ViewerControlMultiple.SubjectNode.Instance.Overlay.Set(true);
        LASLife.Viewer.ViewerControlMultiple.SubjectNode.Instance.ActiveChannels.Set((uint)(1u << firstChannelIndex | 1u << secondChannelIndex));
        LASLife.Viewer.ViewerControlMultiple.SubjectNode.Instance.ViewMode.Set(LASLife.Viewer.EViewMode.eSingle);
        LASLife.Viewer.ViewerControlMultiple.SubjectNode.Instance.ActivePartitionIndex.Set(2);
        SubjectManager.Update();
      }
    }

    #endregion 
  }
}
