/*
 * Builds a Windows Forms panel for an AOTF whose qualifier is FSOPO, holding an OPO shutter
 * checkbox, an "OPO Laser" link label and a row of vertical sliders. Register subscribes
 * m_Observer to shutter and acquisition entries; UpdateObserver reads only the entries that
 * changed and mirrors them onto the shutter checkbox. Toggling the checkbox writes back to the
 * server shutter entry. CheckLasers finds the pump laser that the link label later opens in a
 * ModuleFSOPOLaser window. Sliders are placed left to right at y 40 by advancing the shared
 * m_NextPos, and CheckSize refits the panel around them.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.General;
using VelmeTro.GUI;
using GUISubject;
using GUISubject.Helper;
using SoftwarePatterns;
using HWServerConnection;


namespace LASLife.Modules
{
  /// <summary>
  /// Accepts only FSOPO AOTF nodes: both the node constructor and SetAOTF throw otherwise.
  /// </summary>
  public class ModuleAOTFFSOPO : ModuleAOTFObserver
  {
    /// <summary>
    /// Set by CheckLasers; CreateLabel copies it into the label's visibility when the label is
    /// made.
    /// </summary>
    private bool m_bFSOPOLaser;
    private bool m_bHasFilterWheel;
    private bool m_bHasBeamSplitter;
    private bool m_bSequentialState;
    /// <summary>
    /// The laser found last by CheckLasers and handed to the laser window; it stays null if no
    /// laser matched.
    /// </summary>
    private ServerStateNode_Laser _PumpLaser;

    /// <summary>
    /// Raised on a link click before the laser window is opened.
    /// </summary>
    public event EventHandler LinkLabelClicked;

    /// <summary>
    /// Constructor
    /// </summary>
    public ModuleAOTFFSOPO(ServerStateNode_AOTF NodeAotf)
      : base(NodeAotf)
    {
      // The base constructor has already run here, so the qualifier it applied from the node can
      // be checked; a non-FSOPO node aborts construction.
      if (m_eAOTFQualifier != BRABETIX.EAotfQualifier.eAOTFQualifierFSOPO)
      {
        throw new Exception();
      }
      Register();
      RelocateControls();
    }

    /// <summary>
    /// Constructor
    /// </summary>
    public ModuleAOTFFSOPO()
      : base(BRABETIX.ELightSourceQualifier.eLightSourceQualifierFSOPOPSFLight)
    {
      Register();
      RelocateControls();
    }

    private void Register()
    {
      // Each entry must be registered here for HasEntryChanged in UpdateObserver to report it.
      m_Observer.Register(ShutterHelper.GetShutterCanDo(LightSourceQualifier));
      m_Observer.Register(ShutterHelper.GetShutterActive(LightSourceQualifier));
      m_Observer.Register(ShutterHelper.GetShutterBlocked(LightSourceQualifier));
      m_Observer.Register(ServerStateNode_Root.Instance.Acquire.CanDoChangeOnIdleOrPrepare);
      m_Observer.Register(ServerStateNode_Root.Instance.Acquire.CanDoChangeOnLive);
      m_Observer.Register(GUISubjectNode.Instance.SequentialState);
    }

    protected override void CreateControls()
    {
      CreateActiveStateInfoControls();
      CreateLabel();
    }

    protected override void UpdateObserver(System.Object source, System.EventArgs e)
    {
      base.UpdateObserver(source, e);

      // A change to either active or blocked recomputes the checkbox, because its state depends on
      // both.
      if (m_Observer.HasEntryChanged(ShutterHelper.GetShutterActive(LightSourceQualifier))
          || m_Observer.HasEntryChanged(ShutterHelper.GetShutterBlocked(LightSourceQualifier)))
      {
        // The handler is detached while Checked is set in code, since the handler writes the value
        // back to the server and updates the observer again.
        m_StateInfo_Shutter.CheckedChanged -= new System.EventHandler(this.m_StateInfo_Shutter_CheckedChanged);
        // Checked only when the shutter is active and not blocked, so a blocked shutter shows as
        // open even if it is active.
        m_StateInfo_Shutter.Checked = (bool)ShutterHelper.GetShutterActive(LightSourceQualifier).Get() && !ShutterHelper.GetShutterBlocked(LightSourceQualifier).Value;
        m_StateInfo_Shutter.CheckedChanged += new System.EventHandler(this.m_StateInfo_Shutter_CheckedChanged);
      }

      if (m_Observer.HasEntryChanged(ShutterHelper.GetShutterCanDo(LightSourceQualifier))
          || m_Observer.HasEntryChanged(ShutterHelper.GetShutterBlocked(LightSourceQualifier)))
      {
        // Enabled only when the shutter can be switched and is not blocked.
        m_StateInfo_Shutter.Enabled = (bool)ShutterHelper.GetShutterCanDo(LightSourceQualifier).Get()
          && !ShutterHelper.GetShutterBlocked(LightSourceQualifier).Value;
      }
      if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.CanDoChangeOnIdleOrPrepare)
          || m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.CanDoChangeOnLive))
      {
      }
      if (m_Observer.HasEntryChanged(GUISubjectNode.Instance.SequentialState))
        m_bSequentialState = (bool)GUISubjectNode.Instance.SequentialState.Get();
    }
    
    public override bool CheckLasers()
    {
      m_bFSOPOLaser = false;
      foreach (ServerStateNode_Laser item in ServerStateNode_Root.Instance.Confocal.LaserList)
      {
        // The qualifier entry holds an Int32 that is cast to the light source enum; if several
        // lasers match, the last one in the list becomes the pump laser.
        if ((BRABETIX.ELightSourceQualifier)((ITSubjectEntryReadOnly<System.Int32>)item.LightSourceQualifier).Get() == LightSourceQualifier)
        {
          m_bFSOPOLaser = true;
          _PumpLaser = item;
        }
      }
      return m_bFSOPOLaser;
    }
    
    protected override void UpdateLaserLineList()
    {
      base.UpdateLaserLineList();

      int iMaxBottom = 0;

      if (m_NodeAOTF != null)
      {
        // A shutter exists for this light source when its can-do entry is found; without one no
        // sliders are added and the size is left unchanged.
        bool isShutter = (ShutterHelper.GetShutterCanDo(LightSourceQualifier) != null);

        if (m_eAOTFQualifier == BRABETIX.EAotfQualifier.eAOTFQualifierFSOPO)
        {
          if (isShutter == true)
          {
            // Gain
            ModuleAOTFSlider mod_aotf;

            // Gain and offset sliders appear only when the node supports them, and both use the
            // same GainOffsetMin to GainOffsetMax range.
            if ((Boolean)m_NodeAOTF.CanDoGainOffset.Get() == true)
            {
              mod_aotf = new ModuleAOTFSlider();
              mod_aotf.Size = new Size(42, m_nHeightOfSliderModule);
              mod_aotf.WavelengthMP = "Gain";
              mod_aotf.LaserColor = LMSColor.CoralRed;
              mod_aotf.Qualifier = m_eAOTFQualifier;
              mod_aotf.AOTFIndex = m_AOTFIndex;
              // Sliders are 42 wide but advance by 34, so neighbours overlap by 8 pixels; starting
              // at p, gain sits at p, offset at p+34 and the first line at p+68.
              mod_aotf.Location = new Point(m_NextPos, 40);
              mod_aotf.Minimum = Convert.ToInt32(m_NodeAOTF.GainOffsetMin.Get());
              mod_aotf.Maximum = Convert.ToInt32(m_NodeAOTF.GainOffsetMax.Get());

              mod_aotf.RegisterGainValue(m_NodeAOTF);
              m_OutLaserLineList.Add(mod_aotf);
              this.Controls.Add(mod_aotf);
              m_NextPos += 34;

              // Offset
              mod_aotf = new ModuleAOTFSlider();
              mod_aotf.Size = new Size(42, m_nHeightOfSliderModule);
              mod_aotf.WavelengthMP = "Offset";
              mod_aotf.LaserColor = LMSColor.CoralRed;
              mod_aotf.Qualifier = m_eAOTFQualifier;
              mod_aotf.AOTFIndex = m_AOTFIndex;
              mod_aotf.Location = new Point(m_NextPos, 40);
              mod_aotf.Minimum = Convert.ToInt32(m_NodeAOTF.GainOffsetMin.Get());
              mod_aotf.Maximum = Convert.ToInt32(m_NodeAOTF.GainOffsetMax.Get());

              mod_aotf.RegisterOffsetValue(m_NodeAOTF);
              m_OutLaserLineList.Add(mod_aotf);
              this.Controls.Add(mod_aotf);
              m_NextPos += 34;
            }

            // Only lines whose IsLineVisible entry is true get a slider.
            foreach (ServerStateNode_AOTFLaserLine i in m_NodeAOTF) //for all laserlines
            {
              if ((Boolean)i.IsLineVisible.Get() == true)
              {
                mod_aotf = new ModuleAOTFSlider();
                mod_aotf.Size = new Size(42, m_nHeightOfSliderModule);
                mod_aotf.Wavelength = (Int32)i.WaveLength.Get();
                mod_aotf.LaserColor = VelmeTro.Drawing.Draw.GetColorFromWaveLength(mod_aotf.Wavelength);
                mod_aotf.Qualifier = m_eAOTFQualifier;
                mod_aotf.AOTFIndex = m_AOTFIndex;
                mod_aotf.Location = new Point(m_NextPos, 40);

                // Intensity
                mod_aotf.Minimum = Convert.ToInt32(m_NodeAOTF.IntensityMin.Get());
                mod_aotf.Maximum = Convert.ToInt32(m_NodeAOTF.IntensityMax.Get());



                // The intensity value is taken as the line node's first child, index 0.
                ServerStateNode_AOTFLaserLineValue intensity = (ServerStateNode_AOTFLaserLineValue)((ServerStateNode)i)[0];
                mod_aotf.RegisterObserver(intensity);
                mod_aotf.RegisterObserver(i);
                // The wavelength-based label and colour set above are replaced by "OPO" and
                // CoralRed.
                mod_aotf.WavelengthMP = "OPO";
                mod_aotf.LaserColor = VelmeTro.General.LMSColor.CoralRed;
                mod_aotf.NoBackgroundIntensity = true;


                // The slider is enabled only when the line is not deactivated and LaserLineEnabled
                // accepts its wavelength.
                mod_aotf.Enabled = !(Boolean)i.IsLineDeactivated.Get() && LaserLineEnabled(i.WaveLength.Value);

                m_OutLaserLineList.Add(mod_aotf);
                m_ModuleAOTFSliderList.Add(mod_aotf);
                this.Controls.Add(mod_aotf);

                // Only line sliders feed iMaxBottom; the gain and offset sliders do not.
                iMaxBottom = Math.Max(iMaxBottom, mod_aotf.Bottom);

                m_NextPos += 34;
              }
            }

            // Width leaves 10 pixels after the last slider; with no visible lines iMaxBottom stays
            // 0 and the height becomes m_SpaceBottom.
            this.Size = new Size(m_NextPos + 10, iMaxBottom + m_SpaceBottom);
          }
        }
      }
    }
    protected override void RelocateControls()
    {
      // Pins the label to the bottom left, 1 pixel above the client area's lower edge.
      m_LLabelLaser.Location = new Point(8, ClientSize.Height - m_LLabelLaser.Height - 1);
    }


    public override void SetAOTF(ServerStateNode_AOTF NodeAotf, int nAOTFIndex, ref ArrayList LaserLineList)
    {
      base.SetAOTF(NodeAotf, nAOTFIndex, ref LaserLineList);
      // The check runs after the base has applied the new node, so it tests the qualifier of that
      // node.
      if (m_eAOTFQualifier != BRABETIX.EAotfQualifier.eAOTFQualifierFSOPO)
      {
        throw new Exception();
      }
    }

    protected  void CreateActiveStateInfoControls()
    {
      this.m_StateInfo_Shutter = new LMSStateInfoControl();
      // At creation, Checked and Enabled ignore the blocked entry; UpdateObserver applies it on
      // the next change.
      m_StateInfo_Shutter.Checked = (bool)ShutterHelper.GetShutterActive(LightSourceQualifier).Get();
      m_StateInfo_Shutter.Enabled = (bool)ShutterHelper.GetShutterCanDo(LightSourceQualifier).Get();
      m_StateInfo_Shutter.Anchor = ((System.Windows.Forms.AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left);
      m_StateInfo_Shutter.FixSize=0;
      m_StateInfo_Shutter.Location = new Point(8, 8);
      m_StateInfo_Shutter.CheckedChanged+=new System.EventHandler(this.m_StateInfo_Shutter_CheckedChanged);
      // Visibility is taken from the can-do entry only once, here.
      m_StateInfo_Shutter.Visible = (bool)ShutterHelper.GetShutterCanDo(LightSourceQualifier).Get();
      this.Controls.Add(m_StateInfo_Shutter);
    }

    protected void CreateLabel()
    {
      // laser label
      if (m_LLabelLaser == null)
      {
        this.m_LLabelLaser = new LMSLinkLabel();
        this.m_LLabelLaser.Name = "m_LLabelLaser";
        this.m_LLabelLaser.Anchor = (AnchorStyles.Top | AnchorStyles.Left); 
        this.m_LLabelLaser.TextAlign = ContentAlignment.MiddleLeft;
        this.m_LLabelLaser.AutoSize = true;

        this.m_LLabelLaser.Text = "OPO Laser";
        this.m_LLabelLaser.LinkClicked += new LinkLabelLinkClickedEventHandler(m_LLabelLaser_LinkClicked);
        this.m_LLabelLaser.Visible = m_bFSOPOLaser;
        this.Controls.Add(this.m_LLabelLaser);
      }
    }
    protected override  void SetShutterText()
    {
      // The width is the measured text width plus 40 pixels: a width of 25.4 rounds to 25 and
      // gives 65; the Graphics is disposed once measured.
      Graphics graphics = Graphics.FromHwnd(this.Handle);
      this.m_StateInfo_Shutter.Text = "OPO";
      SizeF text_size = graphics.MeasureString(this.m_StateInfo_Shutter.Text, this.m_StateInfo_Shutter.Font);
      this.m_StateInfo_Shutter.Size = new Size(System.Convert.ToInt32(text_size.Width) + 40, this.m_StateInfo_Shutter.Size.Height);
      graphics.Dispose();
    }

    protected override void OnLocationChanged(EventArgs e)
    {
      base.OnLocationChanged(e);
    }

    public ModulePolarizationSlider CreateAttenuationSlider()
    {
      // The slider is bound to AttenuationMP2, added at the current position, and returned so the
      // caller can keep it.
      ModulePolarizationSlider polSlider = new ModulePolarizationSlider(HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.AttenuationMP2);
      polSlider.Location = new Point(m_NextPos, 40);
      polSlider.Size = new Size(42, m_nHeightOfSliderModule);
      this.Controls.Add(polSlider);
      m_NextPos += 34;

      return polSlider;
    }

    public ModuleFilterWheelSlider CreateFilterWheelSlider()
    {
      // Uses the MP2 beam splitter when its CanDo is true, otherwise falls back to the MP one.
      bool canDo2 = (Boolean)((ServerStateNode_FilterWheel)ServerStateNode_Root.Instance.Confocal.HWParameter.ExcitationBeamSplitterMP2).CanDo.Value;
      ServerStateNode_FilterWheel fw;
      if (!canDo2)
      {
        fw = ServerStateNode_Root.Instance.Confocal.HWParameter.ExcitationBeamSplitterMP;
      }
      else
      {
        fw = ServerStateNode_Root.Instance.Confocal.HWParameter.ExcitationBeamSplitterMP2;
      }
      ModuleFilterWheelSlider fws = new ModuleFilterWheelSlider(fw,
       "MPSliderObserver");
      fws.Location = new Point(m_NextPos, 40);
      fws.Size = new Size(42, m_nHeightOfSliderModule);
      this.Controls.Add(fws);
      m_NextPos += 34;
      // Marks that a beam splitter slider was added, as read through HasBeamSplitter.
      m_bHasBeamSplitter = true;

      return fws;
    }

    /// <summary>
    /// Forces slider heights back to m_nHeightOfSliderModule, widens the panel to fit the shutter
    /// checkbox, and returns the resulting size.
    /// </summary>
    public override Size CheckSize()
    {
      int iMaxSliderModuleRight = 0;
      // The target height defaults to the panel's own height, or the parent's height when there is
      // a parent.
      int iMaxSliderModuleBottom = this.Height;

      if (this.Parent != null)
      {
        iMaxSliderModuleBottom = this.Parent.Height;
      }
      foreach (Control sliderModule in Controls)
      {
        if (sliderModule is LMSStateInfoControl)
        {
          if (iMaxSliderModuleRight < sliderModule.Right)
          {
            iMaxSliderModuleRight = sliderModule.Right;
          }
        }
        if (sliderModule is ModuleAOTFSlider || sliderModule is ModuleFilterWheelSlider)
        {
          if (sliderModule.Height != m_nHeightOfSliderModule)
          {
            sliderModule.Height = m_nHeightOfSliderModule;
            // The target height comes from the last slider whose height was corrected, not from
            // the tallest one.
            iMaxSliderModuleBottom = sliderModule.Bottom + m_SpaceBottom;
            OnSizeChanged();
          }
        }
      }
      // Width only grows, leaving an 8 pixel margin right of the checkbox.
      if (iMaxSliderModuleRight + 8 > Width)
      {
        Size = new Size(iMaxSliderModuleRight + 8, Height);
        OnSizeChanged();
      }
      // When no slider was corrected and a parent exists, this sets the panel to the parent's
      // height.
      if (iMaxSliderModuleBottom != Height)
      {
        Height = iMaxSliderModuleBottom;
      }
      return Size;
    }

    public bool FilterWheel
    {
      get
      {
        return m_bHasFilterWheel;
      }
    }
    public bool HasBeamSplitter
    {
      get
      {
        return m_bHasBeamSplitter;
      }
    }

    private void m_StateInfo_Shutter_CheckedChanged(object sender, System.EventArgs e)
    {
      // The new checkbox state goes to the shutter active entry, and m_Observer.Update then passes
      // it on.
      ShutterHelper.GetShutterActive(LightSourceQualifier).Set(((CheckBox)sender).Checked);
      m_Observer.Update();
    }

    private void m_LLabelLaser_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      if (LinkLabelClicked != null)
      {
        LinkLabelClicked(sender, e);
      }

      // A new laser window opens for the pump laser on each click; the label stays disabled until
      // that window's Closing event enables it again, so only one window opens from here at a
      // time.
      ModuleFSOPOLaser m_FSOPOLaser = new ModuleFSOPOLaser(this._PumpLaser);
      m_FSOPOLaser.TopMost = true;
      m_FSOPOLaser.Show();
      this.m_LLabelLaser.Enabled = false;
      m_FSOPOLaser.Closing += new System.ComponentModel.CancelEventHandler(DlgLaser_Closing);

      SubjectManager.Update();
    }

    private void DlgLaser_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
      // Re-enables the link so the laser window can be opened again.
      this.m_LLabelLaser.Enabled = true;
    }
  }
}
