/*
 * Binds one on/off camera advanced feature to a checkbox, a scope icon and an optional tooltip.
 * SetFeature stores the feature and scope, then calls RegisterObserver, which watches the active
 * channel index for separate scope or the feature's IsEnabled node for universal scope. UpdateData
 * finds the matching ServerStateNode_CameraAdvancedFeatureData, caches it in m_CAFData, and
 * UpdateValues copies IsEnabled into the checkbox. A click writes the checkbox state back to
 * IsEnabled and calls m_Observer.Update. In universal scope the IsEnabled node can only be
 * registered after UpdateData has cached m_CAFData, so UpdateData must follow SetFeature before
 * any change notification can arrive.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SoftwarePatterns;
using HWServerConnection;
using VelmeTro.GUI;
using LASLife.Modules;

using BRABETIX;
namespace LASAF.Controls.AdvancedCameraFeatureControls
{
	/// <summary>
	/// This user-control is for checkbox-only camera advanced features.
	/// </summary>
	public class SingleAdvancedCameraFeatureControl1 : System.Windows.Forms.UserControl, ISingleAdvancedCameraFeatureInterface
	{
		private System.ComponentModel.IContainer components;
		public LMSCheckBox lmsCheckBox1;
		private System.Windows.Forms.PictureBox pictureBox1;

    /// <summary>
    /// When true, OnPaint draws a dark gray line along the bottom edge.
    /// </summary>
    protected bool m_bEnableDividerDrawing = false;
    /// <summary>
    /// Copied from SetFeature; the same argument, inverted, sets the enabler's Continuous flag.
    /// </summary>
    protected bool m_bLiveChangeEnabled = false;
    protected ToolTip m_ToolTip = null;
    
    /// <summary>
    /// These -1 casts are the values held until SetFeature assigns the real feature and scope.
    /// </summary>
    protected BRABETIX.ECameraAdvancedFeature m_eFeature = (BRABETIX.ECameraAdvancedFeature)(-1);
    protected BRABETIX.ECameraAdvancedFeatureScope m_eScope = (BRABETIX.ECameraAdvancedFeatureScope)(-1);
    
    /// <summary>
    /// Null until UpdateData finds a matching entry, and every reader checks for null. In universal
    /// scope it is set once and kept; in separate scope each UpdateData replaces it with the active
    /// channel's entry.
    /// </summary>
    protected ServerStateNode_CameraAdvancedFeatureData m_CAFData = null;
    protected IObserver m_Observer = null;

    /// <summary>
    /// Lets UpdateData in universal scope keep calling RegisterObserver until a registration has
    /// actually taken place.
    /// </summary>
    protected bool m_bRegistered = false;

    ScanDependentEnabler m_ScanDependentEnabler = null;

    public SingleAdvancedCameraFeatureControl1()
    {
      // One observer per control instance; its UpdateEvent is what drives OnUpdateObserver.
      m_Observer = SubjectManager.CreateObserver("SingleAdvancedCameraFeatureControl1");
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

      // Universal and separate scope each get their own icon; any other scope hides the icon.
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

			// A null description also passes this test. The icon and the checkbox get the same
			// tooltip text.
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

      // Runs last so that the scope and feature are known. In universal scope m_CAFData is still
      // null at this point, so only the handler gets attached.
      RegisterObserver();
    }

    /// <summary>
    /// Checkbox-only features have no value range, so there is nothing to fill.
    /// </summary>
    public void InitRange(ServerStateNode_CameraAdvancedFeatureProperties AdvancedFeatureProperties)
    {
    }

    /// <summary>
    /// Removing the handler before adding it keeps a single subscription, however often this runs.
    /// </summary>
    public void RegisterObserver()
    {
      m_Observer.UpdateEvent-=new ObserverUpdateHandler(OnUpdateObserver);
      m_Observer.UpdateEvent+=new ObserverUpdateHandler(OnUpdateObserver);
      if (m_eScope == ECameraAdvancedFeatureScope.ECameraAdvancedFeatureScope_Separately)
      {
        // The data entry differs per channel, so a change of active channel is the event to watch.
        m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex);
        m_bRegistered = true;
      }
      else if (m_eScope == ECameraAdvancedFeatureScope.ECameraAdvancedFeatureScope_Universal)
      {
        // The loop only confirms that the feature is in the shared list; what gets registered is
        // the cached m_CAFData, not the loop variable.
        foreach (ServerStateNode_CameraAdvancedFeatureData CAFData in HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.AdvancedFeatureDataList)
        {
          ECameraAdvancedFeature eFeature = (ECameraAdvancedFeature) CAFData.FeatureID.Value;
          if (eFeature == m_eFeature)
          {
            if (m_CAFData != null)
            {
              m_Observer.Register(m_CAFData.IsEnabled);
              m_bRegistered = true;
            }
            break;
          }
        }
      }
    }
    
    /// <summary>
    /// Mirrors RegisterObserver. Clearing m_bRegistered lets a later UpdateData in universal scope
    /// register again; in separate scope UpdateData does not re-register.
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
              m_bRegistered = false;
            }
            break;
          }
        }
      }
      // This also detaches OnUpdateObserver, which RegisterObserver attaches again.
      m_Observer.UpdateEvent-=new ObserverUpdateHandler(OnUpdateObserver);
    }

    /// <summary>
    /// Universal scope takes the first matching entry in the channel list's shared feature list.
    /// Separate scope resolves the active channel and takes the matching entry from that channel's
    /// own list.
    /// </summary>
    public void UpdateData()
    {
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
        // Example: with active index 1 and three channels, ChannelList[1] is used. An index
        // outside 0..Count-1, including a UInt32 above int.MaxValue that turns negative in the
        // default unchecked cast, gives the auto-focus WF channel only while it is active;
        // otherwise null, and nothing is updated.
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
    /// Reacts only to changes in the registered nodes. Data is pulled only while camera advanced
    /// features are active, but the checkbox's enabled state is set in separate scope either way.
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
          if (m_Observer.HasEntryChanged(m_CAFData.IsEnabled))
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
    /// Does nothing until UpdateData has cached m_CAFData.
    /// </summary>
    private void UpdateValues()
    {
      if (m_CAFData != null)
      {
        bool bIsEnabled = false;
        bIsEnabled = m_CAFData.IsEnabled.Value;
        lmsCheckBox1.Checked = bIsEnabled;
      }
    }

    /// <summary>
    /// Returns the ChannelList entry for an in-range index, otherwise the auto-focus WF channel
    /// while it is active, otherwise null.
    /// </summary>
    private ServerStateNode_CameraChannel GetChannelFromIndex(int nActiveIndex)
    {
      bool autoFocusHSActive = HWServerConnection.ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.IsActive.Get();
      ServerStateNode_CameraChannel ChannelNode = null;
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
        // A rectangle of height 1 at y = Height-1 gives a bottom line, for example at y = 31 for
        // the designer height of 32.
        g.DrawRectangle(Pens.DarkGray, 0,this.Height-1, this.Width,1);
      }
    }

    /// <summary>
    /// The node is written first and Update propagates the change. UpdateValues then re-reads the
    /// node so the checkbox shows what the node holds. Without m_CAFData the checkbox keeps the
    /// clicked state.
    /// </summary>
    private void lmsCheckBox1_Click(object sender, EventArgs e)
    {
      bool bIsEnabled = lmsCheckBox1.Checked;
      if (m_CAFData != null)
      {
        m_CAFData.IsEnabled.Value = bIsEnabled;
        m_Observer.Update();
      }
      UpdateValues();
    }
    
		#region Designer

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lmsCheckBox1 = new VelmeTro.GUI.LMSCheckBox();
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
			this.lmsCheckBox1.Location = new System.Drawing.Point(20, 5);
			this.lmsCheckBox1.Name = "lmsCheckBox1";
			this.lmsCheckBox1.Size = new System.Drawing.Size(223, 21);
			this.lmsCheckBox1.TabIndex = 0;
			this.lmsCheckBox1.Text = "Feature1";
			this.lmsCheckBox1.Click += new System.EventHandler(this.lmsCheckBox1_Click);
			this.lmsCheckBox1.UseVisualStyleBackColor = true;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Location = new System.Drawing.Point(3, 8);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(16, 16);
			this.pictureBox1.TabIndex = 1;
			this.pictureBox1.TabStop = false;
			// 
			// SingleAdvancedCameraFeatureControl1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.lmsCheckBox1);
			this.Name = "SingleAdvancedCameraFeatureControl1";
			this.Size = new System.Drawing.Size(255, 32);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
