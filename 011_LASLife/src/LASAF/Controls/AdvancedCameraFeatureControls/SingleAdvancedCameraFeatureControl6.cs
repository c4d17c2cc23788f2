/*
 * Shows and edits one camera advanced feature as a row: a check box turns it on or off, a track
 * bar and a text box hold its integer value, a button starts a calibration, and an icon shows the
 * scope. SetFeature must run first, because it stores the feature and scope that every later
 * lookup depends on, and it registers the observer. UpdateData finds the matching feature data
 * node (m_CAFData) in the server state tree, and UpdateValues copies its value and enabled flag
 * into the controls. User edits go the other way: they write into m_CAFData and call
 * m_Observer.Update. Observer notifications call UpdateData again, but only while the camera
 * advanced-features flag is set.
 */
namespace LASAF.Controls.AdvancedCameraFeatureControls
{
  using VelmeTro.GUI;
  using SoftwarePatterns;
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using HWServerConnection;
    using BRABETIX;
    using GUISubject;
    using LASLife.Modules;
   using ResLibrary;


  public partial class SingleAdvancedCameraFeatureControl6 : UserControl, ISingleAdvancedCameraFeatureInterface
  {
    //member
    protected const int BACKSPACE = 8;

    /// <summary>
    /// Set by EnabledDividerDrawing and read by OnPaint.
    /// </summary>
    protected bool m_bEnableDividerDrawing;
    /// <summary>
    /// Stored by SetFeature; its inverse becomes ScanDependentEnabler.Continuous.
    /// </summary>
    protected bool m_bLiveChangeEnabled;
    /// <summary>
    /// Stays null unless SetFeature receives non-empty description text.
    /// </summary>
    protected ToolTip m_ToolTip;

    /// <summary>
    /// The last integer value shown or written; SubmitValues compares typed input against it so an
    /// unchanged entry is not written again.
    /// </summary>
    protected int m_nValue;

    /// <summary>
    /// These stay invalid until SetFeature runs; with an invalid scope, UpdateData,
    /// RegisterObserver, UnRegisterObserver and OnUpdateObserver do nothing.
    /// </summary>
    protected ECameraAdvancedFeature m_eFeature = ECameraAdvancedFeature.ECameraFeature_Invalid;
    protected ECameraAdvancedFeatureScope m_eScope = ECameraAdvancedFeatureScope.ECameraFeatureScope_Invalid;

    /// <summary>
    /// Null until UpdateData finds a node whose FeatureID matches m_eFeature; every write-back
    /// checks it for null first.
    /// </summary>
    protected ServerStateNode_CameraAdvancedFeatureData m_CAFData = null;

    protected IObserver m_Observer = null;
    /// <summary>
    /// Lets UpdateData retry registration in all-channels scope once m_CAFData is known.
    /// </summary>
    protected bool      m_bRegistered = false;
    private ScanDependentEnabler m_ScanDependentEnabler;

    //construction
    public SingleAdvancedCameraFeatureControl6()
    {
      // The handler attached here is removed and added again by RegisterObserver, so repeated
      // registration leaves one subscription.
      m_Observer = SubjectManager.CreateObserver("SingleAdvancedCameraFeatureControl6");
      m_Observer.UpdateEvent += new ObserverUpdateHandler(this.OnUpdateObserver);

      this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
      this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
      InitializeComponent();
    }
 
    #region Interface ISingleAdvancedCameraFeatureInterface

    public void EnabledDividerDrawing(bool bEnable)
    {
      this.m_bEnableDividerDrawing = bEnable;
    }

    public void SetFeature(ECameraAdvancedFeature eFeature, string sCaption, string sButtonText, string sDescriptionText, bool bLiveChangeEnabled, ECameraAdvancedFeatureScope eScope)
    {
      m_eFeature = eFeature;
      m_eScope = eScope;
      m_bLiveChangeEnabled = bLiveChangeEnabled;

      this.lmsCheckBox1.Text = sCaption;
      this.lmsButton1.Text   = sButtonText;

      // A new enabler is built on every SetFeature call; Continuous is true exactly when live
      // change is disabled.
      m_ScanDependentEnabler = new ScanDependentEnabler(this);
      m_ScanDependentEnabler.Continuous = !bLiveChangeEnabled;

      // Only the two known scopes get an icon; any other scope hides the picture box.
      switch (m_eScope)
      {
        case ECameraAdvancedFeatureScope.ECameraFeatureScope_AllChannels:
          pictureBox1.Image = ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_ACFSCOPE_MULTI");
          break;
        case ECameraAdvancedFeatureScope.ECameraFeatureScope_CurrentChannel:
          pictureBox1.Image = ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_ACFSCOPE_SINGLE");
          break;
        default:
          pictureBox1.Visible = false;
          break;
      }

      if (sDescriptionText != "")
      {
        m_ToolTip = new ToolTip();

        // Set up the delays for the ToolTip.
        m_ToolTip.AutoPopDelay = 5000;
        // Delays are in milliseconds.
        m_ToolTip.InitialDelay = 300;
        m_ToolTip.ReshowDelay = 500;

        // Force the ToolTip text to be displayed whether or not the form is active.
        m_ToolTip.ShowAlways = true;

        // Set up the ToolTip text for the Button and Checkbox.
        m_ToolTip.SetToolTip(this.pictureBox1, sDescriptionText);
        m_ToolTip.SetToolTip(this.lmsCheckBox1, sDescriptionText);
        m_ToolTip.SetToolTip(this.lmsButton1, sDescriptionText);
      }

      //register for observer now
      RegisterObserver();
    }

    /// <summary>
    /// Range values are truncated to int, and equal bounds leave the designer range of 0..10 in
    /// place. For min 0 and max 255, the span is 255, so TickFrequency and LargeChange both become
    /// 25. A span of 10 or less sets TickFrequency to 1 and leaves LargeChange as it was.
    /// </summary>
    public void InitRange(ServerStateNode_CameraAdvancedFeatureProperties AdvancedFeatureProperties)
    {
      double RangeMin = 0;
      double RangeMax = 1;

      RangeMin = AdvancedFeatureProperties.RangeMin.Value;
      RangeMax = AdvancedFeatureProperties.RangeMax.Value;

      if(RangeMin != RangeMax )
      {
        this.lmsTrackBar1.Minimum = (int)RangeMin;
        this.lmsTrackBar1.Maximum = (int)RangeMax;
        int nRange = lmsTrackBar1.Maximum - lmsTrackBar1.Minimum;
        int nTickFrequency = nRange / 10;
        if (nRange > 10)
        {
          lmsTrackBar1.TickFrequency = nTickFrequency;
          lmsTrackBar1.LargeChange = nTickFrequency;
        }
        else
          lmsTrackBar1.TickFrequency = 1;
      }
    }

    /// <summary>
    /// In all-channels scope, the shared list is searched, and m_CAFData is set only on the first
    /// match and never replaced. In current-channel scope, m_CAFData is replaced with the active
    /// channel's node on each call, so the control follows channel switches. If no channel is
    /// found, the previous node is kept.
    /// </summary>
    public void UpdateData()
    {
      if (m_eScope == ECameraAdvancedFeatureScope.ECameraFeatureScope_AllChannels)
      {
        foreach (ServerStateNode_CameraAdvancedFeatureData CAFData in (SubjectNodeArray)ServerStateNode_Root.Instance.Camera.ChannelList.AdvancedFeatureDataList)
        {
          ECameraAdvancedFeature eFeature = (ECameraAdvancedFeature)CAFData.FeatureID.Value;
          if (eFeature == m_eFeature)
          {
            if (m_CAFData == null)
            {
              m_CAFData = CAFData;
            }

            // RegisterObserver needs m_CAFData in all-channels scope, so the call made from
            // SetFeature registers nothing; registration happens here instead.
            if (m_bRegistered == false)
            {
              RegisterObserver();
            }

            UpdateValues();
            break;
          }
        }
      }
      else if (m_eScope == ECameraAdvancedFeatureScope.ECameraFeatureScope_CurrentChannel)
      {
        uint nActiveIndex = ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Value;

        ServerStateNode_CameraChannel Channel = GetChannelFromIndex((int)nActiveIndex);

        if (Channel != null)
        {
          foreach (ServerStateNode_CameraAdvancedFeatureData CAFData in (SubjectNodeArray)Channel.AdvancedFeatureDataList)
          {
            ECameraAdvancedFeature eFeature = (ECameraAdvancedFeature)CAFData.FeatureID.Value;

            if (eFeature == m_eFeature)
            {
              m_CAFData = CAFData;
              UpdateValues();
              break;
            }
          }
        }
      }
    }

    /// <summary>
    /// Current-channel scope watches only the active channel index. All-channels scope watches
    /// m_CAFData's enabled flag and value, but only after m_CAFData is set. The loop only confirms
    /// that the feature is in the list; registration uses m_CAFData, not the loop item.
    /// </summary>
    public void RegisterObserver()
    {
      m_Observer.UpdateEvent -= new ObserverUpdateHandler(this.OnUpdateObserver);
      m_Observer.UpdateEvent += new ObserverUpdateHandler(this.OnUpdateObserver);
      if (m_eScope == ECameraAdvancedFeatureScope.ECameraFeatureScope_CurrentChannel)
      {
        m_Observer.Register(ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex);
        m_bRegistered = true;
      }
      else if (m_eScope == ECameraAdvancedFeatureScope.ECameraFeatureScope_AllChannels)
      {
        foreach (ServerStateNode_CameraAdvancedFeatureData CAFData in (SubjectNodeArray)ServerStateNode_Root.Instance.Camera.ChannelList.AdvancedFeatureDataList)
        {
          ECameraAdvancedFeature eFeature = (ECameraAdvancedFeature)CAFData.FeatureID.Value;
          if (eFeature == m_eFeature)
          {
            if (m_CAFData != null)
            {
              m_Observer.Register(m_CAFData.IsEnabled);
              m_Observer.Register(m_CAFData.DoubleValue);
              m_bRegistered = true;
              break;
            }
          }
        }
      }
    }

    /// <summary>
    /// Uses the same scope split as RegisterObserver; m_bRegistered is cleared only where something
    /// was actually unregistered.
    /// </summary>
    public void UnRegisterObserver()
    {
      if (m_eScope == ECameraAdvancedFeatureScope.ECameraFeatureScope_CurrentChannel)
      {
        m_Observer.UnRegister(ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex);
        m_bRegistered = false;
      }
      else if (m_eScope == ECameraAdvancedFeatureScope.ECameraFeatureScope_AllChannels)
      {
        foreach (ServerStateNode_CameraAdvancedFeatureData CAFData in (SubjectNodeArray)ServerStateNode_Root.Instance.Camera.ChannelList.AdvancedFeatureDataList)
        {
          ECameraAdvancedFeature eFeature = (ECameraAdvancedFeature)CAFData.FeatureID.Value;
          if (eFeature == m_eFeature)
          {
            if (m_CAFData != null)
            {
              m_Observer.UnRegister(m_CAFData.IsEnabled);
              m_Observer.UnRegister(m_CAFData.DoubleValue);
              m_bRegistered = false;
              break;
            }
          }
        }
      }

      // This also detaches OnUpdateObserver, which RegisterObserver attaches again.
      m_Observer.UpdateEvent -= new ObserverUpdateHandler(this.OnUpdateObserver);
    }
    #endregion

    /// <summary>
    /// The advanced-features flag is read once, before either branch. Current-channel scope reacts
    /// only to a change of the active index, and all-channels scope reacts to a change of the
    /// stored node's flag or value.
    /// </summary>
    private void OnUpdateObserver(object sender, EventArgs e)
    {
      bool bAdvancedFeaturesActiveFlag = ServerStateNode_Root.Instance.Camera.IsCameraAdvancedFeaturesActive.Value;

      if (m_eScope == ECameraAdvancedFeatureScope.ECameraFeatureScope_CurrentChannel)
      {
        if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex) == true)
        {
          uint nActiveIndex   = ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Value;
          // UpdateValues treats an index of 3000 the same way, disabling the check box.
          if (nActiveIndex == 3000)
          {
            this.lmsCheckBox1.Enabled = false;
          }
          else
          {
            this.lmsCheckBox1.Enabled = true;
          }

          if (bAdvancedFeaturesActiveFlag)
          {
            UpdateData();
          }
        }
      }
      else if (m_eScope == ECameraAdvancedFeatureScope.ECameraFeatureScope_AllChannels)
      {
        if (m_CAFData != null)
        {
          if ((m_Observer.HasEntryChanged(m_CAFData.IsEnabled) == true) ||
              (m_Observer.HasEntryChanged(m_CAFData.DoubleValue) == true))
          {
            if (bAdvancedFeaturesActiveFlag)
            {
              UpdateData();
            }
          }
        }
      }
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      base.OnPaint(e);
      if (m_bEnableDividerDrawing)
      {
        Graphics g = e.Graphics;
        // A rectangle of height 1 at Height - 1 draws a line along the bottom; for the 255x58
        // control it starts at (0, 57).
        g.DrawRectangle(Pens.DarkGray, 0, this.Height - 1, this.Width, 1);
      }
    }
    
    /// <summary>
    /// For any index other than 3000, the value is truncated, for example 7.9 becomes 7. An
    /// out-of-range value still updates m_nValue but leaves the track bar and text box untouched.
    /// With index 3000, bEnabled stays false, so the check box ends up unchecked and disabled,
    /// along with all editors.
    /// </summary>
    private void UpdateValues()
    {
      if (m_CAFData != null)
      {
        bool bEnabled = false;
        uint nActiveChannelIndex = ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Value;
        if (nActiveChannelIndex != 3000)
        {
          double dValue = m_CAFData.DoubleValue.Value;
          m_nValue = (int)dValue;
          
          if (IsValueInRange(m_nValue))
          {
            lmsTrackBar1.ValueWithoutEvent = m_nValue;
            lmsTextBox1.Text = m_nValue.ToString();
          }

          bEnabled = m_CAFData.IsEnabled.Value;

          this.lmsCheckBox1.Enabled = true;
        }
        else
        {
          this.lmsCheckBox1.Enabled = false;
        }

        UpdateEnableState(bEnabled);
      }
    }

    /// <summary>
    /// The check box state and all three editors follow one flag.
    /// </summary>
    private void UpdateEnableState(bool bEnabled)
    {
      this.lmsCheckBox1.Checked = bEnabled;
      this.lmsTrackBar1.Enabled = bEnabled;
      this.lmsTextBox1.Enabled = bEnabled;
      this.lmsButton1.Enabled = bEnabled;
    }
    
    /// <summary>
    /// Both bounds are inclusive: for 0..10, the values 0 and 10 pass and 11 fails.
    /// </summary>
    private bool IsValueInRange(int nValue)
    {
      if ((nValue >= lmsTrackBar1.Minimum) && (nValue <= lmsTrackBar1.Maximum) )
      {
        return true;
      }
      else
      {
        return false;
      }
    }

    /// <summary>
    /// Example with range 0..10 and m_nValue 4: typing "7" writes 7 to the node, notifies observers
    /// and moves the track bar. Typing "15" or "4" instead resets the text to the track bar value.
    /// Text that cannot be parsed, such as an empty box, is dropped in the catch, and both values
    /// stay as they were.
    /// </summary>
    private void SubmitValues()
    {
      int nValue = -1;
      string sTemp = lmsTextBox1.Text;
      try
      {
        nValue = Convert.ToInt32(sTemp);
        if (IsValueInRange(nValue) && (nValue != m_nValue))
        {
          m_nValue = nValue;

          if (m_CAFData != null)
          {
            m_CAFData.DoubleValue.Value = nValue;
            this.m_Observer.Update();
          }

          lmsTrackBar1.ValueWithoutEvent = nValue;
        }
        else
        {
          lmsTextBox1.Text = lmsTrackBar1.Value.ToString();
        }
      }
      catch (Exception exc)
      {
        string sErr = exc.Message;
      }
    }

    /// <summary>
    /// An index in 0..Count-1 returns that list entry, or null if the entry is not a channel. Any
    /// other index, such as 3000 with four channels, returns the high-speed autofocus WFChannel
    /// when that channel is active, and null otherwise.
    /// </summary>
    private ServerStateNode_CameraChannel GetChannelFromIndex(int nActiveIndex)
    {
      bool bAutoFocusHSChannelIsOn = ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.IsActive.Get();
      ServerStateNode_CameraChannel Channel = null;
      if ((nActiveIndex < ServerStateNode_Root.Instance.Camera.ChannelList.Count) &&
          (nActiveIndex >= 0))
      {
        if (nActiveIndex >= 0)
        {
          Channel = ServerStateNode_Root.Instance.Camera.ChannelList[nActiveIndex] as ServerStateNode_CameraChannel;
        }
      }
      else if (bAutoFocusHSChannelIsOn == true)
      {
        Channel = ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.WFChannel;
      }

      return Channel;
    }

    #region events
    /// <summary>
    /// A running scan is stopped first. The calibration command then gets the feature and an
    /// experiment ID derived from the selected experiment tree element, and runs through
    /// DoIfScanIdle.
    /// </summary>
    private void lmsButton1_Click(object sender, EventArgs e)
    {
      int nCurrentExperimentID = 0;

      EScanState currentScanState = (EScanState)ServerStateNode_Root.Instance.Acquire.ScanState.Get();
      if (currentScanState != EScanState.eScanIdle)
      {
        Command_StopAcquiring cmdStop = new Command_StopAcquiring();
        cmdStop.Do();
      }

      Command_StartAdvancedCameraFeatureCalibration cmd = new Command_StartAdvancedCameraFeatureCalibration();
      cmd.eFeature = m_eFeature;

      int currentExperimentID = ExpTreeSubjectNode.Instance.SelectedElementID.Get();
      nCurrentExperimentID = Command_StartAcquiring_Base.GetCurrentExperimentID(currentExperimentID);

      cmd.CurrentDCObjectID = nCurrentExperimentID;
      cmd.DoIfScanIdle();
    }

    /// <summary>
    /// The editors are toggled at once, then UpdateValues re-reads the node so the controls match
    /// what was stored. Without a node, UpdateValues does nothing and the local toggle stands.
    /// </summary>
    private void lmsCheckBox1_Click(object sender, EventArgs e)
    {
      bool bEnabled = this.lmsCheckBox1.Checked;

      this.lmsTrackBar1.Enabled = bEnabled;
      this.lmsTextBox1.Enabled = bEnabled;
      this.lmsButton1.Enabled = bEnabled;

      if (m_CAFData != null)
      {
        m_CAFData.IsEnabled.Value = bEnabled;
        this.m_Observer.Update();
      }

      UpdateValues();
    }

    /// <summary>
    /// Each track bar change is written through and notified immediately, whereas text box edits
    /// are written only when submitted.
    /// </summary>
    private void lmsTrackBar1_ValueChanged(object sender, EventArgs e)
    {
      int nValue = lmsTrackBar1.Value;

      lmsTextBox1.Text = nValue.ToString();

      m_nValue = nValue;

      if (m_CAFData != null)
      {
        m_CAFData.DoubleValue.Value = nValue;
        this.m_Observer.Update();
      }
    }

    private void lmsTextBox1_TextSubmitted(object sender, EventArgs e)
    {
      SubmitValues();
    }

    /// <summary>
    /// Only number characters and backspace pass, so a minus sign cannot be typed even when
    /// InitRange set a negative minimum.
    /// </summary>
    private void lmsTextBox1_KeyPress(object sender, KeyPressEventArgs e)
    {
      if (!Char.IsNumber(e.KeyChar) && e.KeyChar != BACKSPACE)
      {
        e.Handled = true;
      }
    }
    #endregion

    /// <summary>
    /// Releases only the designer's components container before the base class disposes the
    /// control.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
  }
}
