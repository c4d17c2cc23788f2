/*
 * Binds a camera advanced feature that has an on/off state and a one-of-N string value to a
 * checkbox and a read-only combo box. InitRange fills the combo with the feature's range strings,
 * and SetFeature stores the feature and scope and then calls RegisterObserver. UpdateData finds
 * the matching data entry and caches it in m_CAFData; UpdateValues copies StringValue into the
 * combo and IsEnabled into the checkbox. User edits flow back the other way: the checkbox writes
 * IsEnabled and the combo writes StringValue, each followed by m_Observer.Update. The combo stays
 * enabled only while the feature is checked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using SoftwarePatterns;
using HWServerConnection;
using VelmeTro.GUI;
using LASLife.Modules;
using BRABETIX;
namespace LASAF.Controls.AdvancedCameraFeatureControls
{
	/// <summary>
	/// This user-control is for camera advanced features implementing 1-from-N logic, i.e. a drop-down combo-box
	/// correlating with the properties the hardware feature has, and a checkbox whether that feature is activated
	/// or de-activated in general. Feature activated means it stays permanent in the microscope configuration.
	/// </summary>
	public class SingleAdvancedCameraFeatureControl4 : System.Windows.Forms.UserControl, ISingleAdvancedCameraFeatureInterface
	{
		private System.ComponentModel.IContainer components;
		public LMSCheckBox lmsCheckBox1;
		private LMSComboBox lmsComboBox1;
		private System.Windows.Forms.PictureBox pictureBox1;

    
    /// <summary>
    /// When true, OnPaint draws a dark gray line along the bottom edge.
    /// </summary>
    protected bool m_bEnableDividerDrawing = false;
    protected bool m_bLiveChangeEnabled = false;
    protected ToolTip m_ToolTip = null;
    
    /// <summary>
    /// These -1 casts are the values held until SetFeature assigns the real feature and scope.
    /// </summary>
    protected BRABETIX.ECameraAdvancedFeature m_eFeature = (BRABETIX.ECameraAdvancedFeature)(-1);
    protected BRABETIX.ECameraAdvancedFeatureScope m_eScope = (BRABETIX.ECameraAdvancedFeatureScope)(-1);
    /// <summary>
    /// Null until UpdateData finds a match. It is kept in universal scope and replaced for each
    /// active channel in separate scope.
    /// </summary>
    protected ServerStateNode_CameraAdvancedFeatureData m_CAFData = null;
    protected IObserver m_Observer = null;

    /// <summary>
    /// Holds the last value read from the node or chosen in the combo. The combo handler compares
    /// against it so that an unchanged choice is not written again.
    /// </summary>
    protected string m_sValue = "";
    /// <summary>
    /// Lets UpdateData in universal scope retry RegisterObserver until registration has happened.
    /// </summary>
    protected bool m_bRegistered = false;

    ScanDependentEnabler m_ScanDependentEnabler = null;

    public SingleAdvancedCameraFeatureControl4()
    {
      // One observer per control instance; its UpdateEvent drives OnUpdateObserver.
      m_Observer = SubjectManager.CreateObserver("SingleAdvancedCameraFeatureControl4");
      // This handler is attached here and again by RegisterObserver. UnRegisterObserver detaches it again.
      m_Observer.UpdateEvent+=new ObserverUpdateHandler(OnUpdateObserver);

      this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
      this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
      InitializeComponent();
    }

    #region ISingleAdvancedCameraFeatureInterface Members

    public void EnabledDividerDrawing(bool bEnable)
    {
      m_bEnableDividerDrawing = bEnable;
    }


    public void SetFeature(ECameraAdvancedFeature eFeature, string sCaption, string sButtonText,  string sDescriptionText, bool bLiveChangeEnabled, ECameraAdvancedFeatureScope eScope)
		{
			m_eFeature = eFeature;
      m_eScope = eScope;
      m_bLiveChangeEnabled = bLiveChangeEnabled;
			lmsCheckBox1.Text = sCaption;
			// A new enabler is created on each call; Continuous becomes true when live change is
			// not enabled.
			m_ScanDependentEnabler = new ScanDependentEnabler(this);
			m_ScanDependentEnabler.Continuous = ! bLiveChangeEnabled;

      switch (m_eScope)
      {
        case BRABETIX.ECameraAdvancedFeatureScope.ECameraAdvancedFeatureScope_Universal:  //For permanent adjustment of HW settings, e.g. Echo.
          pictureBox1.Image = ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_ACFSCOPE_MULTI");
          break;

        case BRABETIX.ECameraAdvancedFeatureScope.ECameraAdvancedFeatureScope_Separately:  //i.e. Different level for LSM and WF.
          pictureBox1.Image = ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_ACFSCOPE_SINGLE");
          break;

        default:
          pictureBox1.Visible = false;
          break;
      }

			// A null description also passes this test. The combo box gets no tooltip.
			if (sDescriptionText != "")
			{
				m_ToolTip = new ToolTip();
				m_ToolTip.AutoPopDelay = 5000;
				m_ToolTip.InitialDelay = 300;
				m_ToolTip.ReshowDelay = 500;
				m_ToolTip.ShowAlways = true;
				m_ToolTip.SetToolTip(pictureBox1,  sDescriptionText);
				m_ToolTip.SetToolTip(lmsCheckBox1, sDescriptionText);
			}

      // Runs last so that scope and feature are known. In universal scope m_CAFData is still null
      // here, so only the handler is attached.
      RegisterObserver();
    }

    /// <summary>
    /// Items are appended to whatever the list already holds, in the order of RangeValueList. Each
    /// element is cast to string, so a non-string element throws InvalidCastException.
    /// </summary>
    public void InitRange(ServerStateNode_CameraAdvancedFeatureProperties AdvancedFeatureProperties)
    {
      lmsComboBox1.Text = "";
      Array RangeArray = AdvancedFeatureProperties.RangeValueList.Value;
      for (int i=0; i<RangeArray.Length; i++)
      {
        lmsComboBox1.Items.Add((string) RangeArray.GetValue(i));
      }
    }

    public void UpdateData()
    {
      // Universal scope caches the first match from the shared list only once and registers it if
      // needed. Separate scope re-resolves the active channel and replaces m_CAFData on every
      // call.
      if (m_eScope == ECameraAdvancedFeatureScope.ECameraAdvancedFeatureScope_Universal)
      {
        foreach (ServerStateNode_CameraAdvancedFeatureData CAFData in HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.AdvancedFeatureDataList)
        {
          ECameraAdvancedFeature eFeature = (ECameraAdvancedFeature) CAFData.FeatureID.Value;
          if (eFeature == m_eFeature)
          {
            if (m_CAFData == null)
            {
              m_CAFData = CAFData;
            }
            if (! m_bRegistered)
            {
              RegisterObserver();
            }
            UpdateValues();
            break;
          }
        }
      }
      else if (m_eScope == ECameraAdvancedFeatureScope.ECameraAdvancedFeatureScope_Separately)
      {
        UInt32 nActiveIndex = HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Value;
        // Example: with active index 2 and four channels, ChannelList[2] is used. An out-of-range
        // index gives the auto-focus WF channel only while it is active; otherwise null, and the
        // control is left unchanged.
        ServerStateNode_CameraChannel ChannelNode = GetChannelFromIndex((int) nActiveIndex);
        if (ChannelNode != null)
        {
          foreach (ServerStateNode_CameraAdvancedFeatureData CAFData in ChannelNode.AdvancedFeatureDataList)
          {
            ECameraAdvancedFeature eFeature = (ECameraAdvancedFeature) CAFData.FeatureID.Value;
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

    public void RegisterObserver()
    {
      // Removing the handler before adding it keeps a single subscription, however often this
      // runs.
      m_Observer.UpdateEvent-=new ObserverUpdateHandler(OnUpdateObserver);
      m_Observer.UpdateEvent+=new ObserverUpdateHandler(OnUpdateObserver);
      if (m_eScope == ECameraAdvancedFeatureScope.ECameraAdvancedFeatureScope_Separately)
      {
        m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex);
        m_bRegistered = true;
      }
      else if (m_eScope == ECameraAdvancedFeatureScope.ECameraAdvancedFeatureScope_Universal)
      {
        foreach (ServerStateNode_CameraAdvancedFeatureData CAFData in HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.AdvancedFeatureDataList)
        {
          ECameraAdvancedFeature eFeature = (ECameraAdvancedFeature) CAFData.FeatureID.Value;
          if (eFeature == m_eFeature)
          {
            if (m_CAFData != null)
            {
              m_Observer.Register(m_CAFData.IsEnabled);
              // Both nodes are watched so that a change to either the on/off state or the chosen
              // value refreshes the control.
              m_Observer.Register(m_CAFData.StringValue);
              m_bRegistered = true;
            }
            break;
          }
        }
      }
    }
    
    /// <summary>
    /// Mirrors RegisterObserver. Clearing m_bRegistered lets a later UpdateData in universal scope
    /// register again.
    /// </summary>
    public void UnRegisterObserver()
    {
      if (m_eScope == ECameraAdvancedFeatureScope.ECameraAdvancedFeatureScope_Separately)
      {
        m_Observer.UnRegister(HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex);
        m_bRegistered = false;
      }
      else if (m_eScope == ECameraAdvancedFeatureScope.ECameraAdvancedFeatureScope_Universal)
      {
        foreach (ServerStateNode_CameraAdvancedFeatureData CAFData in HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.AdvancedFeatureDataList)
        {
          ECameraAdvancedFeature eFeature = (ECameraAdvancedFeature) CAFData.FeatureID.Value;
          if (eFeature == m_eFeature)
          {
            if (m_CAFData != null)
            {
              m_Observer.UnRegister(m_CAFData.IsEnabled);
              m_Observer.UnRegister(m_CAFData.StringValue);
              m_bRegistered = false;
            }
            break;
          }
        }
      }
      // This also detaches OnUpdateObserver, which RegisterObserver attaches again.
      m_Observer.UpdateEvent-=new ObserverUpdateHandler(OnUpdateObserver);
    }

    #endregion




		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

    
    /// <summary>
    /// Data is pulled only while camera advanced features are active, but in separate scope the
    /// checkbox's enabled state is set either way.
    /// </summary>
    private void OnUpdateObserver(object sender, EventArgs e)
    {
      bool bAFIsActive = HWServerConnection.ServerStateNode_Root.Instance.Camera.IsCameraAdvancedFeaturesActive.Value;

      if (m_eScope == ECameraAdvancedFeatureScope.ECameraAdvancedFeatureScope_Separately)
      {
        if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex))
        {
          UInt32 nActiveIndex = HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Value;
          // An active index of exactly 3000 disables the checkbox, and every other index enables
          // it.
          if (nActiveIndex == 3000)
          {
            lmsCheckBox1.Enabled = false;
          }
          else
          {
            lmsCheckBox1.Enabled = true;
          }

          if (bAFIsActive)
          {
            UpdateData();
          }
        }
      }
      else if (m_eScope == ECameraAdvancedFeatureScope.ECameraAdvancedFeatureScope_Universal)
      {
        if (m_CAFData != null)
        {
          //--- Update Values
          if (m_Observer.HasEntryChanged(m_CAFData.IsEnabled) || m_Observer.HasEntryChanged(m_CAFData.StringValue))
          {
            if (bAFIsActive)
            {
              UpdateData();
            }
          }
        }
      }
    }


    /// <summary>
    /// Draws a divider at the bottom of the control
    /// </summary>
    /// <param name="e">PaintEventArgs</param>
    protected override void OnPaint(PaintEventArgs e)
    {
      // The base paint runs first, so the divider is drawn on top.
      base.OnPaint (e);

      if (m_bEnableDividerDrawing)
      {
        System.Drawing.Graphics g = e.Graphics;
        // A rectangle of height 1 at y = Height-1 gives a bottom line, for example at y = 34 for
        // the designer height of 35.
        g.DrawRectangle(Pens.DarkGray, 0,this.Height-1, this.Width,1);
      }
    }
    
    /// <summary>
    /// updates the checked values of the checkbox.
    /// </summary>
    private void UpdateValues()
    {
      // Does nothing until UpdateData has cached m_CAFData.
      if (m_CAFData != null)
      {
        bool bIsEnabled = false;

        UInt32 nActiveIndex = HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Value;
        // At index 3000 the combo is not touched and bIsEnabled stays false, so the checkbox ends
        // up unchecked and disabled and the combo disabled.
        if (nActiveIndex != 3000)
        {
          m_sValue = m_CAFData.StringValue.Value;
          // IndexOf gives -1 for a string not among the items, for example before InitRange has
          // run, which leaves no item selected.
          int nCurrentIndex = lmsComboBox1.Items.IndexOf(m_sValue);
          lmsComboBox1.SelectedIndexWithoutEvent = nCurrentIndex;
      
          bIsEnabled = m_CAFData.IsEnabled.Value;
          lmsCheckBox1.Enabled = true;
        }
        else
        {
          lmsCheckBox1.Enabled = false;
        }
        // The checked state and the combo's enabled state always change together here.
        UpdateEnableState(bIsEnabled);
      }
    }

    /// <summary>
    /// updates the checked values.
    /// </summary>
    /// <param name="bEnabled"></param>
    private void UpdateEnableState(bool bEnabled)
    {
      lmsCheckBox1.Checked = bEnabled;
      lmsComboBox1.Enabled = bEnabled;
    }

    /// <summary>
    /// Helper function to access the data for one channel. Used to separate the log- to physical channel parts.
    /// </summary>
    /// <param name="nActiveIndex">The logical channel of interest</param>
    /// <returns>Returns the ServerStateNode_CameraChannel for the logical channel given.</returns>
    private ServerStateNode_CameraChannel GetChannelFromIndex(int nActiveIndex)
    {
      bool autoFocusHSActive = HWServerConnection.ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.IsActive.Get();
      ServerStateNode_CameraChannel ChannelNode = null;
      // A negative index, including a UInt32 above int.MaxValue cast in the default unchecked
      // context, fails this test and falls to the auto-focus branch.
      if ((nActiveIndex < HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.Count) && nActiveIndex >= 0)
      {
        if (nActiveIndex >= 0)
        {
          ChannelNode = (ServerStateNode_CameraChannel) HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList[nActiveIndex];
        }
      }
      else if (autoFocusHSActive)
      {
        ChannelNode = HWServerConnection.ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.WFChannel;
      }
      return ChannelNode;
    }


    /// <summary>
    /// The combo is enabled or disabled at once from the click. The node is then written and
    /// propagated, and UpdateValues re-syncs both controls from the node.
    /// </summary>
    private void lmsCheckBox1_Click(object sender, EventArgs e)
    {
      bool bIsEnabled = lmsCheckBox1.Checked;
      lmsComboBox1.Enabled = bIsEnabled;
      if (m_CAFData != null)
      {
        m_CAFData.IsEnabled.Value = bIsEnabled;
        m_Observer.Update();
      }
      UpdateValues();
    }
    
    /// <summary>
    /// Nothing is written for no selection, an empty item or the value already held. Example:
    /// m_sValue is "A" and the user picks "B", so m_sValue and StringValue become "B" and Update
    /// runs.
    /// </summary>
    private void lmsComboBox1_SelectedIndexChanged(object sender, EventArgs e)
    {
      string sVal = "";
      int nSel = lmsComboBox1.SelectedIndex;
      if (nSel > -1)
      {
        sVal = (string) lmsComboBox1.SelectedItem;
      }
      if (sVal != "")
      {
        if (sVal != m_sValue)
        {
          // m_sValue is updated even when no node is cached.
          m_sValue = sVal;
          if (m_CAFData != null)
          {
            m_CAFData.StringValue.Value = sVal;
            m_Observer.Update();
          }
        }
      }
    }

		#region Designer

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lmsCheckBox1 = new VelmeTro.GUI.LMSCheckBox();
			this.lmsComboBox1 = new VelmeTro.GUI.LMSComboBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// lmsCheckBox1
			// 
			this.lmsCheckBox1.BackColor = System.Drawing.Color.Transparent;
			this.lmsCheckBox1.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsCheckBox1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.lmsCheckBox1.LMSContextMenu = null;
			this.lmsCheckBox1.Location = new System.Drawing.Point(20, 6);
			this.lmsCheckBox1.Name = "lmsCheckBox1";
			this.lmsCheckBox1.Size = new System.Drawing.Size(150, 21);
			this.lmsCheckBox1.TabIndex = 0;
			this.lmsCheckBox1.Text = "Feature 4";
			this.lmsCheckBox1.Click += new System.EventHandler(this.lmsCheckBox1_Click);
			this.lmsCheckBox1.UseVisualStyleBackColor = true;
			// 
			// lmsComboBox1
			// 
			this.lmsComboBox1.BackColor = System.Drawing.Color.Transparent;
			this.lmsComboBox1.DataSource = null;
			this.lmsComboBox1.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsComboBox1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.lmsComboBox1.ItemHeight = 13;
			this.lmsComboBox1.LMSContextMenu = null;
			this.lmsComboBox1.Location = new System.Drawing.Point(170, 5);
			this.lmsComboBox1.MaxDropDownItem = 6;
			this.lmsComboBox1.Name = "lmsComboBox1";
			this.lmsComboBox1.ReadOnly = true;
			this.lmsComboBox1.Selected = null;
			this.lmsComboBox1.SelectedIndex = -1;
			this.lmsComboBox1.SelectedIndexWithoutEvent = -1;
			this.lmsComboBox1.SelectedItem = null;
			this.lmsComboBox1.Size = new System.Drawing.Size(80, 23);
			this.lmsComboBox1.TabIndex = 1;
			this.lmsComboBox1.Text = "lmsComboBox1";
			this.lmsComboBox1.SelectedIndexChanged += new System.EventHandler(this.lmsComboBox1_SelectedIndexChanged);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Location = new System.Drawing.Point(3, 9);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(16, 16);
			this.pictureBox1.TabIndex = 2;
			this.pictureBox1.TabStop = false;
			// 
			// SingleAdvancedCameraFeatureControl4
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.lmsComboBox1);
			this.Controls.Add(this.lmsCheckBox1);
			this.Name = "SingleAdvancedCameraFeatureControl4";
			this.Size = new System.Drawing.Size(255, 35);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
