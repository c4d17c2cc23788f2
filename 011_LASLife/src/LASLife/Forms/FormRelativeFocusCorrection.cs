/*
 * A tool window that shows and edits relative focus correction (RFC) for each active camera
 * channel through state nodes under ServerStateNode_Root. A checkbox toggles
 * IsRelFocusCorrectionActive, a combo picks the active channel, a button stores the current z
 * position for that channel, and Load/Save buttons run RFC file commands. An observer registered
 * on channel-list and per-channel nodes calls OnUpdateObserver, which refreshes only the controls
 * tied to the entries that changed. Combo item i, chart point i+1 and label i in m_ListLabels all
 * stand for the i-th active channel in channel-list order. GetActivePosition and
 * GetChannelIndexOfActivePosition translate between that position and the raw channel index.
 */
namespace LASLife.Forms
{
  using System;
  using System.Drawing;
  using System.Collections;
  using System.ComponentModel;
  using System.Resources;
  using System.Windows.Forms;
  
  using VelmeTro.GUI;
  
  using CommonDataStructures;
  using ChartControl;
  using ResLibrary;
  using SoftwarePatterns;
  
  using HWServerConnection;

  public class FormRelativeFocusCorrection : VelmeTro.GUI.LMSForm
  {
    #region MEMBER    
    /// <summary>
    /// Observer whose UpdateEvent drives OnUpdateObserver; it is created in the constructor before
    /// any control exists, and is disposed and nulled in Dispose.
    /// </summary>
    private IObserver m_Observer = null;
    private LMSCheckBox m_CheckBoxActivateRFC;
    private Panel panel1;
    private LMSButton  m_BtnStorePos;
    private LMSLabel m_lblRFCState;    
    private RALVONOChartControl m_ChartControl;    
    /// <summary>
    /// One graph object is reused for every redraw: UpdateChart removes it from the chart, refills
    /// its points and adds it back, so it must exist before the first UpdateChart.
    /// </summary>
    private ChartControl.LineGraph m_Graph;
    private LMSComboBox m_ComboBoxFluorochromes;
    private LMSLabel   m_LabelFluorochromes;
    private LMSButton  m_BtnLoad = null;
    private LMSButton  m_BtnSave = null;
    private LMSPictureBox m_FlagBox;
    private LASLife.Modules.ScanDependentEnabler enablerComboFluorochromes;

    private LASLife.Modules.ScanDependentEnabler enablerLoad;
    private LASLife.Modules.ScanDependentEnabler enablerSave;

    private System.ComponentModel.Container components = null;

    /// <summary>
    /// One auto-sized label per active channel, in channel-list order, placed below the chart;
    /// InitLabelList rebuilds the list and UpdateChart indexes it by active position.
    /// </summary>
    private ArrayList m_ListLabels = new ArrayList();

    #endregion    

    #region CTOR
    public FormRelativeFocusCorrection()
    {
      m_Observer = SubjectManager.CreateObserver("ModuleSetupExpSettingsWF");
      m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);

      // register entries that may cause updates.
      m_Observer.Register(ServerStateNode_Root.Instance.Camera.ChannelList.IsSequencerUseEnabled);
      m_Observer.Register(ServerStateNode_Root.Instance.Camera.ChannelList.CanSequencerControlTheWholeSequence);
      m_Observer.Register(ServerStateNode_Root.Instance.Camera.ChannelList.CanDoRelFocusCorrection);
      m_Observer.Register(ServerStateNode_Root.Instance.Camera.ChannelList.IsRelFocusCorrectionActive);
      m_Observer.Register(ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex);
      m_Observer.Register(ServerStateNode_Root.Instance.Camera.ChannelList.IsLoadingRFCOK);

      // Only channels already in the list at construction time are registered by this form, while
      // OnUpdateObserver walks the list as it is at each notification.
      foreach (ServerStateNode_CameraChannel ch in ServerStateNode_Root.Instance.Camera.ChannelList)      
      {
        m_Observer.Register(ch.IsActive);
        m_Observer.Register(ch.IsRFCSet);
        m_Observer.Register(ch.RelFocusZPosition);
      }

      m_Graph = new LineGraph();

      // The order of these calls matters. CreateLoadSaveControls places its buttons relative to
      // m_BtnStorePos, which InitializeComponent creates, and InitLabelList positions labels
      // against m_ChartControl. CheckRFCFlags sets the flag colour that UpdateChart copies into
      // the graph line, and UpdateChart colours the labels InitLabelList has just built.
      InitializeComponent();
      InitModule();
      CreateLoadSaveControls();      
      m_ChartControl.ChartAreaChanged += new EventHandler(m_ChartControl_ChartAreaChanged);

      InitLabelList();    
      CreateCheckBoxApplyRFC();
      UpdateCheckBoxApplyRFC();
      CreateComboFluorochromes();
      UpdateFluorochromesControl();
      CheckRFCFlags();
      UpdateChart();
    }

    private void InitModule()
    {
      Name = "FormRelativeFocusCorrection";
      this.HelpIcon = true;
      this.HelpClicked += new EventHandler(FormRelativeFocusCorrection_HelpClicked);                
    }

    /// <summary>
    /// HelpIcon clicked!
    /// </summary>
    private void FormRelativeFocusCorrection_HelpClicked(object sender, System.EventArgs e)
    {
      // The form Name, set both here and in InitializeComponent, becomes the help identifier.
      GUISubject.GUISubjectNode.Instance.HelpID.Set(Name);
      m_Observer.Update();
    }

    #region Dispose
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if (components != null) 
        {
          components.Dispose();
        }

        if (m_Observer != null)
        {
          // Removing a newly built delegate works because delegates compare equal by target and
          // method, so this detaches the handler added in the constructor.
          m_Observer.UpdateEvent -= new ObserverUpdateHandler(OnUpdateObserver);
          m_Observer.Dispose();
          // Nulling the field makes a second Dispose(true) skip this block.
          m_Observer = null;
        }
      }
      base.Dispose( disposing );
    }
    #endregion

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {      
      ResourceManager resources = new ResourceManager(typeof(FormRelativeFocusCorrection));
      this.m_CheckBoxActivateRFC = new VelmeTro.GUI.LMSCheckBox();
      this.panel1 = new System.Windows.Forms.Panel();
      this.m_ComboBoxFluorochromes = new VelmeTro.GUI.LMSComboBox();
      this.m_LabelFluorochromes = new VelmeTro.GUI.LMSLabel();
      this.m_BtnStorePos = new VelmeTro.GUI.LMSButton();
      this.m_FlagBox = new VelmeTro.GUI.LMSPictureBox();
      this.m_lblRFCState = new VelmeTro.GUI.LMSLabel();
      this.m_ChartControl = new ChartControl.RALVONOChartControl();
      this.SuspendLayout();
      // 
      // MinimizeBtnBox
      // 
      this.MinimizeBtnBox.Location = new System.Drawing.Point(465, 5);
      this.MinimizeBtnBox.Name = "MinimizeBtnBox";
      // 
      // MaximizeBtnBox
      // 
      this.MaximizeBtnBox.Location = new System.Drawing.Point(482, 5);
      this.MaximizeBtnBox.Name = "MaximizeBtnBox";
      // 
      // CloseBtnBox
      // 
      this.CloseBtnBox.Location = new System.Drawing.Point(499, 5);
      this.CloseBtnBox.Name = "CloseBtnBox";
      // 
      // m_CheckBoxActivateRFC
      // 
      this.m_CheckBoxActivateRFC.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
      this.m_CheckBoxActivateRFC.Font = new System.Drawing.Font("UniversCond", 8F);
      this.m_CheckBoxActivateRFC.ForeColor = System.Drawing.Color.Black;
      this.m_CheckBoxActivateRFC.LMSContextMenu = null;
      this.m_CheckBoxActivateRFC.Location = new System.Drawing.Point(24, 40);
      this.m_CheckBoxActivateRFC.Name = "m_CheckBoxActivateRFC";
      this.m_CheckBoxActivateRFC.Size = new System.Drawing.Size(304, 21);
      this.m_CheckBoxActivateRFC.TabIndex = 7;
      this.m_CheckBoxActivateRFC.Text = "Apply relative focus correction";
      this.m_CheckBoxActivateRFC.CheckedChanged += new System.EventHandler(this.m_CheckBoxActivateRFC_CheckedChanged);
      // 
      // panel1
      // 
      this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
      this.panel1.BackColor = System.Drawing.Color.Gray;
      this.panel1.Location = new System.Drawing.Point(16, 72);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(488, 4);
      this.panel1.TabIndex = 8;
      // 
      // m_ComboBoxFluorochromes
      // 
      this.m_ComboBoxFluorochromes.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
      this.m_ComboBoxFluorochromes.DataSource = null;
      this.m_ComboBoxFluorochromes.Font = new System.Drawing.Font("UniversCond", 8F);
      this.m_ComboBoxFluorochromes.ForeColor = System.Drawing.Color.White;
      this.m_ComboBoxFluorochromes.ItemHeight = 13;
      this.m_ComboBoxFluorochromes.LMSContextMenu = null;
      this.m_ComboBoxFluorochromes.Location = new System.Drawing.Point(128, 96);
      this.m_ComboBoxFluorochromes.MaxDropDownItem = 6;
      this.m_ComboBoxFluorochromes.Name = "m_ComboBoxFluorochromes";
      this.m_ComboBoxFluorochromes.ReadOnly = true;
      this.m_ComboBoxFluorochromes.SelectedIndex = -1;
      this.m_ComboBoxFluorochromes.SelectedIndexWithoutEvent = -1;
      this.m_ComboBoxFluorochromes.SelectedItem = null;
      this.m_ComboBoxFluorochromes.Size = new System.Drawing.Size(152, 23);
      this.m_ComboBoxFluorochromes.TabIndex = 9;
      this.m_ComboBoxFluorochromes.SelectedIndexChanged += new System.EventHandler(this.m_ComboBoxFluorochromes_SelectedIndexChanged);
      // 
      // m_LabelFluorochromes
      // 
      this.m_LabelFluorochromes.Font = new System.Drawing.Font("UniversCond", 8F);
      this.m_LabelFluorochromes.LMSContextMenu = null;
      this.m_LabelFluorochromes.Location = new System.Drawing.Point(24, 96);
      this.m_LabelFluorochromes.Name = "m_LabelFluorochromes";
      this.m_LabelFluorochromes.Size = new System.Drawing.Size(96, 24);
      this.m_LabelFluorochromes.TabIndex = 10;
      this.m_LabelFluorochromes.Text = "Channels :";
      this.m_LabelFluorochromes.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // m_BtnStorePos
      // 
      this.m_BtnStorePos.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
      this.m_BtnStorePos.CornerType = VelmeTro.GUI.RoundedCorner.All;
      this.m_BtnStorePos.FixAlignment = true;
      this.m_BtnStorePos.FixButtonSize = VelmeTro.GUI.ButtonSize.XSmall;
      this.m_BtnStorePos.Font = new System.Drawing.Font("UniversCond", 8F);
      this.m_BtnStorePos.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
      this.m_BtnStorePos.LMSContextMenu = null;
      this.m_BtnStorePos.Location = new System.Drawing.Point(296, 95);
      this.m_BtnStorePos.Name = "m_BtnStorePos";
      this.m_BtnStorePos.SecondTextLine = "";
      this.m_BtnStorePos.Size = new System.Drawing.Size(120, 25);
      this.m_BtnStorePos.TabIndex = 11;
      this.m_BtnStorePos.Text = "Store z Position";
      this.m_BtnStorePos.Valid = false;
      this.m_BtnStorePos.Click += new System.EventHandler(this.m_BtnStorePos_Click);
      // 
      // m_FlagBox
      // 
      this.m_FlagBox.BackColor = System.Drawing.Color.Red;
      this.m_FlagBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.m_FlagBox.LMSContextMenu = null;
      this.m_FlagBox.Location = new System.Drawing.Point(24, 136);
      this.m_FlagBox.Name = "m_FlagBox";
      this.m_FlagBox.Size = new System.Drawing.Size(24, 24);
      this.m_FlagBox.TabIndex = 12;
      this.m_FlagBox.TabStop = false;
      // 
      // m_lblRFCState
      // 
      this.m_lblRFCState.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
      this.m_lblRFCState.Font = new System.Drawing.Font("UniversCond", 8F);
      this.m_lblRFCState.LMSContextMenu = null;
      this.m_lblRFCState.Location = new System.Drawing.Point(56, 136);
      this.m_lblRFCState.Name = "m_lblRFCState";
      this.m_lblRFCState.Size = new System.Drawing.Size(440, 24);
      this.m_lblRFCState.TabIndex = 13;
      this.m_lblRFCState.Text = "Relative focus correction is done for all channels";
      this.m_lblRFCState.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // m_ChartControl
      // 
      this.m_ChartControl.ActivRanger = false;
      this.m_ChartControl.ActivZoom = true;
      this.m_ChartControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
      this.m_ChartControl.AutoScalingType = ChartControl.EAutoScalingType.OutOfRangeValues;
      this.m_ChartControl.AxisLineColor = System.Drawing.Color.Black;
      this.m_ChartControl.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
      this.m_ChartControl.ChartBackColor = System.Drawing.Color.Black;
      this.m_ChartControl.ChartName = "";
      this.m_ChartControl.ChartNameTextColor = System.Drawing.SystemColors.Control;
      this.m_ChartControl.DescTextColor = System.Drawing.Color.Black;
      this.m_ChartControl.DrawXAxis = false;
      this.m_ChartControl.FontDescText = new System.Drawing.Font("Arial", 8.25F);
      this.m_ChartControl.FontLabelText = new System.Drawing.Font("Arial", 7F);
      this.m_ChartControl.ForeColor = System.Drawing.SystemColors.WindowText;
      this.m_ChartControl.GridColor = System.Drawing.Color.DimGray;
      this.m_ChartControl.HasCrossMarkerTooltip = true;
      this.m_ChartControl.HScroll = null;
      this.m_ChartControl.LabelTextColor = System.Drawing.Color.Black;
      this.m_ChartControl.LMSContextMenu = null;
      this.m_ChartControl.Location = new System.Drawing.Point(8, 176);
      this.m_ChartControl.Name = "m_ChartControl";
      this.m_ChartControl.RangePos1 = ((System.Drawing.PointF)(resources.GetObject("m_ChartControl.RangePos1")));
      this.m_ChartControl.RangePos2 = ((System.Drawing.PointF)(resources.GetObject("m_ChartControl.RangePos2")));
      this.m_ChartControl.ScalingDialog = true;
      this.m_ChartControl.ShowLineGraphPoints = false;
      this.m_ChartControl.Size = new System.Drawing.Size(504, 248);
      this.m_ChartControl.TabIndex = 14;
      this.m_ChartControl.Text = "lmsChartControl1";
      this.m_ChartControl.TickColor = System.Drawing.Color.Gray;
      this.m_ChartControl.XAxisMax = 10;
      this.m_ChartControl.XAxisMin = 0;
      this.m_ChartControl.XDescriptionText = null;
      this.m_ChartControl.XDescriptionText = "X-Description";
      this.m_ChartControl.XScaling = ChartControl.EScalingType.eNormal;
      this.m_ChartControl.XUnit = "";
      this.m_ChartControl.YAxisMax = 10;
      this.m_ChartControl.YAxisMin = 0;
      this.m_ChartControl.YDescriptionText = "Y-Description";
      this.m_ChartControl.YScaling = ChartControl.EScalingType.eNormal;
      this.m_ChartControl.YUnit = "";
      this.m_ChartControl.ZoomXAxisMax = 0;
      this.m_ChartControl.ZoomXAxisMin = 0;
      this.m_ChartControl.ZoomYAxisMax = 0;
      this.m_ChartControl.ZoomYAxisMin = 0;
      this.m_ChartControl.Resize += new System.EventHandler(this.m_ChartControl_Resize);
      // 
      // FormRelativeFocusCorrection
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(520, 480);
      this.Controls.Add(this.m_ChartControl);
      this.Controls.Add(this.m_lblRFCState);
      this.Controls.Add(this.m_FlagBox);
      this.Controls.Add(this.m_BtnStorePos);
      this.Controls.Add(this.m_LabelFluorochromes);
      this.Controls.Add(this.m_ComboBoxFluorochromes);
      this.Controls.Add(this.panel1);
      this.Controls.Add(this.m_CheckBoxActivateRFC);
      this.FontCaption = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 8F, System.Drawing.FontStyle.Bold);
      this.MaximizeButton = false;
      this.MinimizeButton = false;
      this.MinimumSize = new System.Drawing.Size(520, 480);
      this.Name = "FormRelativeFocusCorrection";
      this.ShowInTaskbar = false;
      this.Text = "Relative Focus Correction";
      this.TopMost = true;
      this.Controls.SetChildIndex(this.m_CheckBoxActivateRFC, 0);
      this.Controls.SetChildIndex(this.MinimizeBtnBox, 0);
      this.Controls.SetChildIndex(this.MaximizeBtnBox, 0);
      this.Controls.SetChildIndex(this.panel1, 0);
      this.Controls.SetChildIndex(this.m_ComboBoxFluorochromes, 0);
      this.Controls.SetChildIndex(this.m_LabelFluorochromes, 0);
      this.Controls.SetChildIndex(this.m_BtnStorePos, 0);
      this.Controls.SetChildIndex(this.m_FlagBox, 0);
      this.Controls.SetChildIndex(this.CloseBtnBox, 0);
      this.Controls.SetChildIndex(this.m_lblRFCState, 0);
      this.Controls.SetChildIndex(this.m_ChartControl, 0);
      this.ResumeLayout(false);

    }
    #endregion

    protected override void OnResize(EventArgs e)
    {
      base.OnResize (e);
    }
#endregion

    #region EVENTS
    private void OnUpdateObserver(object sender, EventArgs e)
    {                 
      // A new active channel leaves the set of active channels unchanged, so the labels are kept
      // and UpdateChart only recomputes which one is highlighted.
      if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex))
      {               
        UpdateFluorochromesControl();
        CheckRFCFlags();
        UpdateChart();
      }

      if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.ChannelList.IsRelFocusCorrectionActive))
      {        
        UpdateCheckBoxApplyRFC();
      }

      if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.ChannelList.IsLoadingRFCOK))
      {
        bool isActive = ServerStateNode_Root.Instance.Camera.ChannelList.IsRelFocusCorrectionActive.Get();
        bool isOK = ServerStateNode_Root.Instance.Camera.ChannelList.IsLoadingRFCOK.Get();

        // The warning is shown only while RFC is active; a failed load with RFC switched off
        // produces no message here.
        if (isActive && !isOK)
        {
          RALVONOMessageBox.Show("There are problems while loading the RFC setting. Possible reasons are:\n\n1.) The z position differs from the original position, so at least one of the channels is out of range\n2.) The current channel setting has more channels than the loaded RFC setting\n\nPlease adjust your z position and reload the setting, or store new z positions for the channels with a red circle.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
          // Setting the flag back to true right after the message means the box appears again only
          // once the flag changes to false again.
          ServerStateNode_Root.Instance.Camera.ChannelList.IsLoadingRFCOK.Set(true);
          SubjectManager.Update();
        }
      }

      if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.ChannelList.CanDoRelFocusCorrection))
      {
        UpdateCheckBoxApplyRFC();
      }

      if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.ChannelList.IsSequencerUseEnabled) 
      ||  m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.ChannelList.CanSequencerControlTheWholeSequence))
      {
        UpdateCheckBoxApplyRFC();
      }

      // Several channels can change in one notification, and each matching channel triggers its
      // own rebuild, so labels and chart may be rebuilt more than once per call.
      foreach (ServerStateNode_CameraChannel ch in ServerStateNode_Root.Instance.Camera.ChannelList)
      {         
        if (m_Observer.HasEntryChanged(ch.IsActive))
        {
          // Labels are rebuilt before UpdateChart because UpdateChart indexes m_ListLabels by
          // active position; the flag box is not recomputed in this branch.
          InitLabelList();
          UpdateFluorochromesControl();
          UpdateChart();
        }

        if (m_Observer.HasEntryChanged(ch.IsRFCSet) || m_Observer.HasEntryChanged(ch.RelFocusZPosition))
        {     
          CheckRFCFlags();
          UpdateChart();
        }
      }
    }

    private void m_CheckBoxActivateRFC_CheckedChanged(object sender, System.EventArgs e)
    {      
      // The checkbox writes straight into the server node; the other controls are refreshed by
      // OnUpdateObserver when IsRelFocusCorrectionActive is reported as changed, not here.
      ServerStateNode_Root.Instance.Camera.ChannelList.IsRelFocusCorrectionActive.Set(m_CheckBoxActivateRFC.Checked);     
      m_Observer.Update();
    }

    private void m_BtnStorePos_Click(object sender, System.EventArgs e)
    {
      // The stored value is the current main z position from Acquire, tied to the raw channel-list
      // index of the active channel. The chart changes later through the registered IsRFCSet and
      // RelFocusZPosition entries, not in this handler.
      int i = (int)ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
      double d = (double)ServerStateNode_Root.Instance.Acquire.ZPosition.Get();

      CommandSettings_SetRFCzPosition cmd = new CommandSettings_SetRFCzPosition();
      cmd.ChannelNumber = i;
      cmd.RFCzPos = d;
      cmd.Do ();
    }

    private void m_BtnLoad_Click(object sender, EventArgs e)
    {
      LoadSettings();
    }

    private void m_BtnSave_Click(object sender, EventArgs e)
    {
      SaveSettings();
    }

    private void m_ComboBoxFluorochromes_SelectedIndexChanged(object sender, EventArgs e)
    {                  
      // The combo index is mapped to its channel-list index. The chart is redrawn here as
      // well as through the observer.
      int iChannel = GetChannelIndexOfActivePosition(m_ComboBoxFluorochromes.SelectedIndex);
      // A value of -1 comes back for an empty selection or a position past the last active
      // channel; returning leaves ActiveChannelIndex as it was.
      if (iChannel < 0)
        return;
      ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Set((uint)iChannel);
      m_Observer.Update();      

      UpdateChart();
    }

    private void m_ChartControl_Resize(object sender, EventArgs e)
    {
      UpdateLabelPositions();
    }

    private void m_ChartControl_ChartAreaChanged(object sender, EventArgs e)
    {
      UpdateLabelPositions();
    }

    #endregion
        
    #region IMPLEMENTATION
   
    #region Object Pattern
    protected void InitLabelList()
    {      
      // delete existing labels
      foreach(LMSLabel lb in m_ListLabels)
      {
        // Only labels still in Controls are removed and disposed, but the list is cleared either
        // way.
        if (Controls.Contains (lb))
        {
          Controls.Remove (lb);
          lb.Location = new Point (0, 0);
          lb.Visible = false;
          lb.Dispose();
        }
      }
      m_ListLabels.Clear ();
      System.GC.Collect();

      // Each active channel's user-defined name becomes a label's text; inactive channels get no
      // label, which keeps label i aligned with the i-th active channel.
      foreach (HWServerConnection.ServerStateNode_CameraChannel ch in HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList)
      {
        if (ch.IsActive.Get())
        {
          LMSLabel lbl = new LMSLabel ();
          lbl.AutoSize = true;
          lbl.Text = ch.UserDefName.Get ();
          bool isRFCSet = ch.IsRFCSet.Get ();          

          m_ListLabels.Add (lbl);
          Controls.Add (lbl);          
        }
      }

      UpdateLabelPositions();
    }    

    protected void CreateCheckBoxApplyRFC()
    {
      m_CheckBoxActivateRFC.Name = "m_CheckBoxActivateRFC";
      m_CheckBoxActivateRFC.Text = ResObj.Instance.GetString("ID_ModuleSetupExpSettingsWF_ActivateRFC");
      m_CheckBoxActivateRFC.Checked = false;
      m_CheckBoxActivateRFC.CheckedChanged += new EventHandler(m_CheckBoxActivateRFC_CheckedChanged);
      this.Controls.Add(m_CheckBoxActivateRFC);
    }

    /// <summary>
    /// The checkbox is shown only when CanDoRelFocusCorrection is true; when it is false, Checked
    /// and Enabled keep their previous values and the box is just hidden.
    /// </summary>
    protected void UpdateCheckBoxApplyRFC()
    {
      bool isSequencerUsed = HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.IsSequencerUseEnabled.Get();
      bool isSequencerMaster = HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.CanSequencerControlTheWholeSequence.Get();
      bool canDoRFC = HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.CanDoRelFocusCorrection.Get();
      bool rfcActive = HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.IsRelFocusCorrectionActive.Get();

      m_CheckBoxActivateRFC.Visible = canDoRFC;
      // If the sequencer can control the whole sequence and is in use, the box is forced unchecked
      // and disabled. For example, isSequencerMaster=true, isSequencerUsed=true and rfcActive=true
      // give Checked=false and Enabled=false. With the sequencer master present but unused, the
      // box mirrors rfcActive and is enabled.
      if (isSequencerMaster && canDoRFC)
      {        
        m_CheckBoxActivateRFC.Checked = (isSequencerUsed ? false : rfcActive); //  >> RFC can not be used together with sequencer
        m_CheckBoxActivateRFC.Enabled = !isSequencerUsed;
      }
      else if (canDoRFC)
      {
        m_CheckBoxActivateRFC.Checked = rfcActive;
        m_CheckBoxActivateRFC.Enabled = true;
      }
    }

    protected void CreateComboFluorochromes()
    {
      m_LabelFluorochromes.Name = "m_LabelFluorochromes";
      m_LabelFluorochromes.Anchor = ((AnchorStyles)(AnchorStyles.Left | AnchorStyles.Top));
      m_LabelFluorochromes.TextAlign = ContentAlignment.MiddleLeft;
      m_LabelFluorochromes.Text = ResObj.Instance.GetString("ID_ModuleImageWF_Fluorochromes");

      m_ComboBoxFluorochromes.Name = "m_ComboBoxFluorochromes";
      m_ComboBoxFluorochromes.ReadOnly = true;
      m_ComboBoxFluorochromes.SelectedIndexChanged += new EventHandler(m_ComboBoxFluorochromes_SelectedIndexChanged);
      enablerComboFluorochromes = new LASLife.Modules.ScanDependentEnabler(m_ComboBoxFluorochromes);
      enablerComboFluorochromes.Continuous = false;

      this.Controls.Add(this.m_LabelFluorochromes);
      this.Controls.Add(this.m_ComboBoxFluorochromes);
    }

    /// <summary>
    /// The combo is refilled from scratch on every call and holds the names of active channels
    /// only; if ActiveChannelIndex is not below the channel count it stays empty.
    /// </summary>
    protected void UpdateFluorochromesControl()
    {
      this.m_ComboBoxFluorochromes.Items.Clear();

      int iActiveChannel = (int)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
      if (iActiveChannel < HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.Count)
      {
        // Example: channels A (active), B (inactive) and C (active) with ActiveChannelIndex 2 give
        // iSel 1, so C is selected as the second item. If the active channel is itself inactive,
        // iSel is -1 and no item is selected.
        int iSel = GetActivePosition(iActiveChannel);
        foreach (HWServerConnection.ServerStateNode_CameraChannel ch in HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList)
        {
          if (ch.IsActive.Get())
          {
            this.m_ComboBoxFluorochromes.Items.Add (ch.UserDefName.Get());
            if (this.m_ComboBoxFluorochromes.Items.Count - 1 == iSel)
              this.m_ComboBoxFluorochromes.SelectedIndex = iSel;
          }
        }
      }
    }

    protected void CreateLoadSaveControls()
    {
      // Store is narrowed to 100 px so Load and Save fit beside it. With Store at x 296, Load
      // starts at 296+100+5 = 401; since Load is 50 px wide, Save starts at 451+2 = 453.
      m_BtnStorePos.Width = 100;

      m_BtnLoad = new LMSButton ();
          m_BtnLoad.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
      m_BtnLoad.CornerType = RoundedCorner.All;
      m_BtnLoad.FixAlignment = true;
      m_BtnLoad.FixButtonSize = ButtonSize.XSmall;
      m_BtnLoad.Font = VelmeTro.General.FontHelper.DefaultFont;
      m_BtnLoad.ForeColor = System.Drawing.Color.FromArgb (((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
      m_BtnLoad.LMSContextMenu = null;
      m_BtnLoad.Location = new System.Drawing.Point (m_BtnStorePos.Right + 5, 95);
      m_BtnLoad.Name = "m_BtnLoad";
      m_BtnLoad.SecondTextLine = "";
      m_BtnLoad.Size = new System.Drawing.Size (50, 25);
      m_BtnLoad.TabIndex = 11;
      m_BtnLoad.Text = "Load";
      m_BtnLoad.Valid = false;
      m_BtnLoad.Click += new EventHandler(m_BtnLoad_Click);
      enablerLoad = new LASLife.Modules.ScanDependentEnabler (m_BtnLoad);

      m_BtnSave = new LMSButton ();
      m_BtnSave.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
      m_BtnSave.CornerType = RoundedCorner.All;
      m_BtnSave.FixAlignment = true;
      m_BtnSave.FixButtonSize = ButtonSize.XSmall;
      m_BtnSave.Font = VelmeTro.General.FontHelper.DefaultFont;
      m_BtnSave.ForeColor = System.Drawing.Color.FromArgb (((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
      m_BtnSave.LMSContextMenu = null;
      m_BtnSave.Location = new System.Drawing.Point (m_BtnLoad.Right + 2, 95);
      m_BtnSave.Name = "m_BtnSave";
      m_BtnSave.SecondTextLine = "";
      m_BtnSave.Size = new System.Drawing.Size (50, 25);
      m_BtnSave.TabIndex = 11;
      m_BtnSave.Text = "Save";
      m_BtnSave.Valid = false;
      m_BtnSave.Click += new EventHandler(m_BtnSave_Click);
      enablerSave = new LASLife.Modules.ScanDependentEnabler (m_BtnSave);
    
      Controls.Add (m_BtnLoad);
      Controls.Add (m_BtnSave);
    }

    /// <summary>
    /// The flag turns green only if every active channel has IsRFCSet. With no active channels
    /// nothing clears bAllSet, so it is green as well. The state label text comes from resources
    /// and does not change with the result.
    /// </summary>
    protected void CheckRFCFlags()
    {
      bool bAllSet = true;

      foreach (HWServerConnection.ServerStateNode_CameraChannel ch in HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList)
      {
        if (ch.IsActive.Get())
        {
          bAllSet &= ch.IsRFCSet.Get();
        }
      }

      this.m_FlagBox.BackColor = bAllSet ? Color.Green : Color.Red;
     
      this.m_lblRFCState.Text = ResObj.Instance.GetString("ID_FormRelativeFocusCorrection_RFCIndicator");
    }

    /// <summary>
    /// The Y axis spans ZPositionMin..ZPositionMax in ZPositionUnit, and X runs from 1 to the
    /// number of active channels. Each active channel adds one point, with x equal to its active
    /// position plus 1 and y equal to its RelFocusZPosition.
    /// </summary>
    protected void UpdateChart()
    {
      double dMaxZ = (double)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ZPositionMax.Get();
      double dMinZ = (double)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ZPositionMin.Get();
      double dMainZ = (double)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ZPosition.Get();
      string sZUnit = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ZPositionUnit.Get();

      m_ChartControl.RemoveLineGraph (m_Graph);
     
      m_ChartControl.AutoScalingType = EAutoScalingType.OutOfRangeValues;
      
      m_ChartControl.YAxisMax = dMaxZ;
      m_ChartControl.YAxisMin = dMinZ;
      m_ChartControl.YUnit = sZUnit;
      m_ChartControl.YDescriptionText = "Relative Focus Position";
      
      int nCount = GetCountOfActiveChannels();
      m_ChartControl.XAxisMax = nCount;
      m_ChartControl.XAxisMin = 1;
      m_ChartControl.XDescriptionText = "Fluorochromes";
      m_ChartControl.XScaling = EScalingType.eNormal;

      int nDataLength = nCount;
      // The array is sized with the same IsActive test the loop uses, so the loop fills each slot
      // once as long as no IsActive value changes between the two reads.
      PointF[] pts = new PointF[nDataLength];
      int i = 0;
      bool bAllRFCSet = true;

      // This is -1 when the active channel is inactive or out of range; then no label is
      // highlighted and bAllRFCSet stays true.
      int activeIndex = GetActivePosition((int)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get());
      foreach (HWServerConnection.ServerStateNode_CameraChannel ch in HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList)
      {        
        if (ch.IsActive.Get())
        {
          double dZ = (double)ch.RelFocusZPosition.Get();
          pts[i] = new PointF (i + 1, (float)dZ);
          // i counts only active channels and is compared with the active channel's position
          // among them. Both the active-point colour and the highlighted label depend on that match.
          if (i == activeIndex)
          {
            // bAllRFCSet ends up holding only the active channel's IsRFCSet, because this is the
            // one place it is ANDed.
            bAllRFCSet &= ch.IsRFCSet.Get();
          }

          // Labels are built by InitLabelList at other times than this count, so the index is
          // checked before use.
          if (i < m_ListLabels.Count)
          {
            LMSLabel lb = (LMSLabel)m_ListLabels[i];
            lb.BackColor = Color.Transparent;
            lb.ForeColor = Color.Black;
            if (i == activeIndex)
            {
              lb.BackColor = bAllRFCSet ? Color.Green : Color.Red;
              lb.ForeColor = Color.White;
            }
            lb.Refresh();
          }
          i++;
        }
      }

      m_Graph.XYWorldData = pts;
      m_Graph.ShowDataMarkers = true;
      // The line takes the flag box colour, so it is green only when every active channel had its
      // RFC set at the last CheckRFCFlags call.
      m_Graph.LineColor = m_FlagBox.BackColor;
      m_Graph.LineWidth = 2f;

      m_Graph.ActivePoint = activeIndex;
      m_Graph.MarkActivePoint = true;
      m_Graph.MarkActiveColor = bAllRFCSet ? Color.Green : Color.Red;
      m_Graph.MarkerBoundsColor = Color.White;

      m_ChartControl.AddLineGraph (m_Graph);

      // The x axis is not drawn; the channel names under the chart come from m_ListLabels, placed
      // by UpdateLabelPositions.
      m_ChartControl.DrawXAxis = false;
 
      m_ChartControl.ChartNameTextColor = VelmeTro.General.LMSColor.BlackBlue;
      m_ChartControl.ChartName = "Rel Focus Position";
    }    
    #endregion

    /// <summary>
    /// Spreads the labels under the chart area, one step of ChartArea.Width / max(activeCount - 1,
    /// 1) apart, with every even-numbered label one label height plus 2 px lower than the others.
    /// </summary>
    protected void UpdateLabelPositions()
    {
      if (m_ChartControl != null)
      {
        Rectangle r = m_ChartControl.ChartArea;
        // chart in the form area
        r.X += m_ChartControl.Location.X;

        int nState = Math.Max (GetCountOfActiveChannels () - 1, 1);
        int xAdd = r.Width / nState;
        int xPos = r.X;
        if (m_ListLabels != null)
        {
          int ii = 1;
          foreach(LMSLabel lb in m_ListLabels)
          {
            int yPos = m_ChartControl.Bottom + 1;
            int xIndex = xPos;
            if (ii % 2 == 0)
            {
              yPos += lb.Height + 2;
            }

            // The first and last labels keep their x, while the ones between are centred on it by
            // subtracting half their width.
            if (ii > 1 && ii != m_ListLabels.Count)
            {
              xIndex -= (lb.Width / 2);
            }
            lb.Location = new Point (xIndex, yPos);

            // Worked case: a chart area X of 48 (after adding Location.X), a width of 400 and
            // three labels give xAdd 200. Label 1 sits at 48, and label 2 sits at 248 minus half
            // its width in the lower row. Because label 2 is second to last, the step after it is
            // 200 minus its width, which puts label 3 at 448 minus label 2's width.
            if (ii + 1 == m_ListLabels.Count)
              xPos += xAdd - lb.Width;
            else
              xPos += xAdd;
            ii++;
          }
        }
      }
    }

    protected int GetCountOfActiveChannels ()
    {
      int res = 0;

      foreach (HWServerConnection.ServerStateNode_CameraChannel ch in HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList)
      {
        if (ch.IsActive.Get())
        {
          res++;
        }
      }

      return res;
    }

    /// <summary>
    /// Maps a channel-list index to its position among active channels. With A active, B inactive
    /// and C active, index 2 gives 1, while index 1 gives -1 because B is inactive. An index past
    /// the end of the list also gives -1.
    /// </summary>
    private int GetActivePosition(int channelIndex)
    {
      int pos = 0;
      int idx = 0;
      foreach (HWServerConnection.ServerStateNode_CameraChannel ch in HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList)
      {
        bool active = ch.IsActive.Get();
        if (idx == channelIndex)
          return active ? pos : -1;
        if (active)
          pos++;
        idx++;
      }
      return -1;
    }

    /// <summary>
    /// Inverse of GetActivePosition: for the same channels, position 1 returns index 2. A negative
    /// position, or one past the last active channel, returns -1.
    /// </summary>
    private int GetChannelIndexOfActivePosition(int position)
    {
      if (position < 0)
        return -1;
      int pos = 0;
      int idx = 0;
      foreach (HWServerConnection.ServerStateNode_CameraChannel ch in HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList)
      {
        if (ch.IsActive.Get())
        {
          if (pos == position)
            return idx;
          pos++;
        }
        idx++;
      }
      return -1;
    }

    /// <summary>
    /// Opens a dialog at the user settings path filtered to *.rfc and, on OK, runs
    /// CommandSettings_LoadRFC with the chosen file. Exceptions from the dialog or the command are
    /// traced and written to the console only, so the user sees no message from this method.
    /// Whether the loaded setting fits the channels is reported separately through IsLoadingRFCOK
    /// in OnUpdateObserver.
    /// </summary>
    private void LoadSettings()
    {     
      OpenFileDialog ofd = new OpenFileDialog();
      ofd.CheckPathExists = true;
      ofd.FilterIndex = 1;
      ofd.RestoreDirectory = true;
      ofd.InitialDirectory = AppEnvironment.GetUserSettingsPath ();
      ofd.Filter = "RFC Settings(*.rfc)|*.rfc";
      //Show FileDialog
      try
      {
        if (ofd.ShowDialog() == DialogResult.OK)
        {
          CommandSettings_LoadRFC cmd = new CommandSettings_LoadRFC();
          cmd.FileName = ofd.FileName;
          cmd.Do ();
        }
      }
      catch(Exception ex)
      {
        DebugSystem.Trace(ex.ToString ());
        Console.WriteLine( "Exception :" + ex.Message );
      }
    }

    /// <summary>
    /// Saving follows the same flow through CommandSettings_SaveRFC: a cancelled dialog does
    /// nothing, and exceptions are only traced and written to the console.
    /// </summary>
    private void SaveSettings()
    {
      SaveFileDialog sfd = new SaveFileDialog(); 
      
      sfd.CheckPathExists = true; 

      sfd.InitialDirectory = AppEnvironment.GetUserSettingsPath ();
      sfd.Filter = "RFC Settings(*.rfc)|*.rfc";

      try
      {
        if (sfd.ShowDialog() == DialogResult.OK)
        {
          CommandSettings_SaveRFC cmd = new CommandSettings_SaveRFC();
          cmd.FileName = sfd.FileName;
          cmd.Do();         
        }
      }
      catch(Exception ex)
      {
        DebugSystem.Trace(ex.ToString ());
        Console.WriteLine( "Exception :" + ex.Message );
      }
    }	 
    #endregion  
  }
}
