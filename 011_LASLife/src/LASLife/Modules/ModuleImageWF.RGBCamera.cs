/*
 * Builds and maintains the color-camera controls of the image module: a hidden panel with three
 * radio buttons for the color-gain mode (none, auto white balance, manual), red, green and blue
 * gain trackbars paired with text boxes, a reset button and a white-balance button, plus an
 * acquisition-format combo box placed outside the panel. The Create methods run once to lay out
 * the controls and wire their events. The Init and Update methods read the camera node of
 * ServerStateNode_Root.Instance and its active channel to set visibility, enabled state, ranges
 * and displayed values. The Submit methods write gains back to the active channel and then call
 * m_Observer.Update(). EM-gain control creation and intensity trackbar tick spacing also live
 * here.
 */
using System;
using System.Collections.Generic;

using System.Drawing;
using System.Drawing.Printing;
using System.Text;
using System.Windows.Forms;

using System.Xml.Serialization;
using System.Xml.XPath;

using VelmeTro.GUI;

// from ImageProcesing
// from PeldaRa
using PeldaRa;
// from HWServerConnection
using HWServerConnection;
using BRABETIX;
// GUITrackBar
using ResLibrary;

using SoftwarePatterns;

namespace LASLife.Modules
{
  public partial class ModuleImageWF : LMSControlPanel
  {
    /// <summary>
    /// Positions the format label and combo box from m_LabelBinning's Left and Bottom, so
    /// m_LabelBinning must already exist and be placed. UpdateColorModeScanEnabler is called only
    /// after m_cbColorCaptureMode has been created, because it wraps that combo box in an enabler.
    /// </summary>
    protected void CreateRGBCameraControls()
    {
      // Create RGB controls
      m_PanelRGBControls = new RALVONOPanel();
      m_PanelRGBControls.Anchor = (AnchorStyles.Top|AnchorStyles.Left);
      m_PanelRGBControls.Location = new Point(5, 5);
      m_PanelRGBControls.Name = "m_BackGroundRGBPanel";
      m_PanelRGBControls.Size = new Size(230, 200);

      // The panel starts hidden; UpdateRGBCameraControls later sets its visibility from
      // m_bShowRGBControls.
      m_PanelRGBControls.Visible = false;

      m_rbGainOptionNone = new LMSRadioButton();
      m_rbGainOptionNone.Size = new Size(180, 20);
      m_rbGainOptionNone.Location = new Point(5, 0);
      m_rbGainOptionNone.Text = "Do not use color-gain control";
      // Manual gain is off at start; UpdateRGBCameraGainSettings later sets all three radio states
      // from the channel's gain mode.
      m_rbGainOptionNone.Checked = true;
      m_rbGainOptionNone.Click += new EventHandler(m_rbGainOptionNone_Click);

      m_rbGainOptionWB = new LMSRadioButton();
      m_rbGainOptionWB.Size = new Size(120, 20);
      m_rbGainOptionWB.Location = new Point(5, 35);
      m_rbGainOptionWB.Text = "Auto-Whitebalance";
      m_rbGainOptionWB.Checked = false;
      m_rbGainOptionWB.Click += new EventHandler(m_rbGainOptionWB_Click);

      m_rbGainOptionRGBGain = new LMSRadioButton();
      m_rbGainOptionRGBGain.Size = new Size(180, 20);
      m_rbGainOptionRGBGain.Location = new Point(5, 70);
      m_rbGainOptionRGBGain.Text = "Manual color-gain control";
      m_rbGainOptionRGBGain.Checked = false;
      m_rbGainOptionRGBGain.Click += new EventHandler(m_rbGainOptionRGBGain_Click);

      // Color gain controls
      // Red
      m_tbGainR = new RALVONOTrackBar();
      m_tbGainR.Size = new Size(180, 20);
      // The gain rows are stacked from the bottom of the manual-gain radio button. With the sizes
      // set here that button spans y 70..90, so R sits at 90, G at 110 and B at 130. The text
      // boxes start at x 40+180+5 = 225, and the labels sit 10 pixels left of the bars, at x 30.
      m_tbGainR.Location = new Point(40, m_rbGainOptionRGBGain.Bottom);
      m_tbGainR.GradientFillColor_1 = Color.Black;
      m_tbGainR.GradientFillColor_2 = Color.Red;
      m_tbGainR.ColorFiller = true;
      m_tbGainR.UseGradientFillColoring = true;
      m_tbGainR.ValueChanged += new EventHandler(m_tbGainR_ValueChanged);
      
      m_txtboxGainR = new RALVONOTextBox();
      m_txtboxGainR.Size = new Size(45, 20);
      // The text boxes and labels are offset by 3 pixels from the row top so their text lines up
      // with the trackbar next to them.
      m_txtboxGainR.Location = new Point(m_tbGainR.Right + 5, m_rbGainOptionRGBGain.Bottom + 3);
      m_txtboxGainR.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      m_txtboxGainR.Text = "0";
      m_txtboxGainR.TextSubmitted += new EventHandler(m_txtboxGainR_TextSubmitted);

      m_lblGainR = new LMSLabel();
      m_lblGainR.Size = new Size(10, 20);
      m_lblGainR.Location = new Point(m_tbGainR.Left - 10, m_rbGainOptionRGBGain.Bottom + 3);
      m_lblGainR.Text = "R";

      // Green
      m_tbGainG = new RALVONOTrackBar();
      m_tbGainG.Size = new Size(180, 20);
      m_tbGainG.Location = new Point(40, m_tbGainR.Bottom);
      m_tbGainG.GradientFillColor_1 = Color.Black;
      m_tbGainG.GradientFillColor_2 = Color.Green;
      m_tbGainG.ColorFiller = true;
      m_tbGainG.UseGradientFillColoring = true;
      m_tbGainG.ValueChanged += new EventHandler(m_tbGainG_ValueChanged);
      
      m_txtboxGainG = new RALVONOTextBox();
      m_txtboxGainG.Size = new Size(45, 20);
      m_txtboxGainG.Location = new Point(m_tbGainG.Right + 5, m_tbGainR.Bottom + 3);
      m_txtboxGainG.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      m_txtboxGainG.Text = "0";
      m_txtboxGainG.TextSubmitted += new EventHandler(m_txtboxGainG_TextSubmitted);

      m_lblGainG = new LMSLabel();
      m_lblGainG.Size = new Size(10, 20);
      m_lblGainG.Location = new Point(m_tbGainG.Left - 10, m_tbGainR.Bottom + 3);
      m_lblGainG.Text = "G";
      
      // Blue
      m_tbGainB = new RALVONOTrackBar();
      m_tbGainB.Size = new Size(180, 20);
      m_tbGainB.Location = new Point(40, m_tbGainG.Bottom);
      m_tbGainB.GradientFillColor_1 = Color.Black;
      m_tbGainB.GradientFillColor_2 = Color.Blue;
      m_tbGainB.ColorFiller = true;
      m_tbGainB.UseGradientFillColoring = true;
      m_tbGainB.ValueChanged += new EventHandler(m_tbGainB_ValueChanged);
      
      m_txtboxGainB = new RALVONOTextBox();
      m_txtboxGainB.Size = new Size(45, 20);
      m_txtboxGainB.Location = new Point(m_tbGainB.Right + 5, m_tbGainG.Bottom + 3);
      m_txtboxGainB.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      m_txtboxGainB.Text = "0";
      m_txtboxGainB.TextSubmitted += new EventHandler(m_txtboxGainB_TextSubmitted);

      m_lblGainB = new LMSLabel();
      m_lblGainB.Size = new Size(10, 20);
      m_lblGainB.Location = new Point(m_tbGainB.Left - 10, m_tbGainG.Bottom + 3);
      m_lblGainB.Text = "B";

      m_btnColorGainReset = new LMSButton();
      m_btnColorGainReset.Size = new Size(120, 20);
      // The button is right-aligned with the blue text box: 225+45-120 = 150. It sits 5 pixels
      // below the last gain row.
      m_btnColorGainReset.Location = new Point(m_txtboxGainB.Right - 120, m_tbGainB.Bottom + 5);
      m_btnColorGainReset.Text = "Reset";
      m_btnColorGainReset.Click += new EventHandler(m_btnColorGainReset_Click);

      // Controls for WB
      m_btnWBExecute = new LMSButton();
      m_btnWBExecute.Size = new Size(140, 20);
      // The button shares row 35 with the auto-white-balance radio and is right-aligned to the
      // same edge as the reset button (270-140 = 130).
      m_btnWBExecute.Location = new Point(m_txtboxGainB.Right - 140, 35);
      m_btnWBExecute.Text = "Measure & Apply";
      m_btnWBExecute.Click += new EventHandler(m_btnWBExecute_Click);

      // Create controls for selecting capture mode

      m_lblColorCaptureMode = new LMSLabel();
      m_lblColorCaptureMode.Size = new Size(90, 20);
      m_lblColorCaptureMode.Location = new Point(m_LabelBinning.Left, m_LabelBinning.Bottom + 10);
      m_lblColorCaptureMode.Text = "Acquisition format:";
      m_lblColorCaptureMode.Visible = false;

      m_cbColorCaptureMode = new LMSComboBox();
      m_cbColorCaptureMode.Size = new Size(130, 20);
      m_cbColorCaptureMode.Location = new Point(m_lblColorCaptureMode.Right + 5, m_LabelBinning.Bottom + 7);
      m_cbColorCaptureMode.Items.Add("Composite");
      m_cbColorCaptureMode.Items.Add("R-Channel only");
      m_cbColorCaptureMode.Items.Add("G-Channel only");
      m_cbColorCaptureMode.Items.Add("B-Channel only");
      // The initial selection is set before the SelectedIndexChanged handler is attached, so
      // building the combo box triggers no capture-mode change.
      m_cbColorCaptureMode.SelectedIndexWithoutEvent = 0;
      m_cbColorCaptureMode.Visible = false;
      m_cbColorCaptureMode.SelectedIndexChanged += new EventHandler(m_cbColorCaptureMode_SelectedIndexChanged);

      // Add to panel
      m_PanelRGBControls.Controls.Add(m_lblGainB);
      m_PanelRGBControls.Controls.Add(m_lblGainG);
      m_PanelRGBControls.Controls.Add(m_lblGainR);
      m_PanelRGBControls.Controls.Add(m_txtboxGainB);
      m_PanelRGBControls.Controls.Add(m_txtboxGainG);
      m_PanelRGBControls.Controls.Add(m_txtboxGainR);
      m_PanelRGBControls.Controls.Add(m_tbGainB);
      m_PanelRGBControls.Controls.Add(m_tbGainG);
      m_PanelRGBControls.Controls.Add(m_tbGainR);
      m_PanelRGBControls.Controls.Add(m_btnColorGainReset);
      m_PanelRGBControls.Controls.Add(m_btnWBExecute);
      m_PanelRGBControls.Controls.Add(m_rbGainOptionRGBGain);
      m_PanelRGBControls.Controls.Add(m_rbGainOptionWB);
      m_PanelRGBControls.Controls.Add(m_rbGainOptionNone);

      // Init settings
      UpdateColorModeScanEnabler();

      // Per the comment in UpdateRGBCameraControls, a ScanDependentEnabler takes over the enabled
      // state of the control it wraps while a scan runs. Here it wraps the whole panel, so all
      // gain controls follow it together.
      enablerRGB = new ScanDependentEnabler(m_PanelRGBControls);
      enablerRGB.Continuous = false;

      // The format combo box and its label are added to the module rather than to the panel, so
      // they can be shown even while the RGB panel is hidden.
      this.Controls.Add(m_cbColorCaptureMode);
      this.Controls.Add(m_lblColorCaptureMode);
      this.Controls.Add(m_PanelRGBControls);
    }
    /// <summary>
    /// Is a layout step that takes the next free vertical position and returns the one after the
    /// panel. For example, with nPos 300 and a panel height of 200 it returns 505. When the panel
    /// is not shown it returns 300 unchanged and reserves no space.
    /// </summary>
    protected int ResizeRGBCameraControls(int nPos)
    {
      if (m_bShowRGBControls)
      {
        m_PanelRGBControls.Location = new Point(5, nPos);
        // Only the width tracks the module (minus 5 pixels each side); the height keeps the value
        // set at creation.
        m_PanelRGBControls.Size = new Size(Width - 10, m_PanelRGBControls.Height);

        return nPos + m_PanelRGBControls.Height + 5;
      }
      else
      {
        return nPos;
      }
    }
    /// <summary>
    /// The order matters here. UpdateRGBCameraControls sets the combo box's Enabled state and the
    /// trackbar ranges. UpdateColorCaptureMode then chooses a selection based on that Enabled
    /// state. UpdateRGBCameraGainSettings last writes values into the ranged trackbars.
    /// </summary>
    protected void InitRGBCameraControls()
    {
      UpdateRGBCameraControls();
      UpdateColorCaptureMode();
      UpdateRGBCameraGainSettings();
    }
    /// <summary>
    /// All three trackbars get the same server-defined gain range. The tick spacing is 10 when the
    /// range spans at least 10 steps, otherwise 1. For example, 0..255 gives ticks every 10, and
    /// 0..8 gives ticks every 1; a negative span also gives 1.
    /// </summary>
    protected void InitRGBCameraControlRanges()
    {
      int nRangeMin = ServerStateNode_Root.Instance.Camera.ColorGainMin.Value;
      int nRangeMax = ServerStateNode_Root.Instance.Camera.ColorGainMax.Value;

      int nRange = nRangeMax - nRangeMin;
      int nTickFreq = 1;
      if (nRange >= 10)
      {
        nTickFreq = 10;
      }
      else
      {
        nTickFreq = 1;
      }

      m_tbGainR.Minimum = nRangeMin;
      m_tbGainR.Maximum = nRangeMax;
      m_tbGainR.TickFrequency = nTickFreq;

      m_tbGainG.Minimum = nRangeMin;
      m_tbGainG.Maximum = nRangeMax;
      m_tbGainG.TickFrequency = nTickFreq;

      m_tbGainB.Minimum = nRangeMin;
      m_tbGainB.Maximum = nRangeMax;
      m_tbGainB.TickFrequency = nTickFreq;
    }
    protected void UpdateRGBCameraControls()
    {
      // The scan state arrives as an object from Get(), so it is unboxed to uint before being cast
      // to the enum.
      BRABETIX.EScanState eScanState = (BRABETIX.EScanState)(uint)ServerStateNode_Root.Instance.Acquire.ScanState.Get();
      bool bColorDetectorAvailable = ServerStateNode_Root.Instance.Camera.CanDoColour.Value;
      bool bColorModeSelected = ServerStateNode_Root.Instance.Camera.Format.IsColor.Value;
      bool bColorGainAvailable = ServerStateNode_Root.Instance.Camera.CanDoColorGain.Value;
      bool bWBAvailable = ServerStateNode_Root.Instance.Camera.CanDoAutoWhiteBalance.Value;
      
      // There are three cases. With a color detector in color format, the format selector and
      // panel toggle are usable. With a color detector in a non-color format, the selector is
      // shown but disabled. Without a color detector, the selector is hidden. In the last two
      // cases the panel is forced closed.
      if (bColorDetectorAvailable == true && bColorModeSelected != false)
      {
        m_cbColorCaptureMode.Visible = true;
        m_lblColorCaptureMode.Visible = true;

        // Enable if scan is off - otherwise scan dependent enabler will do it
        if (eScanState == EScanState.eScanIdle)
        {
          m_cbColorCaptureMode.Enabled = true;
        }

        // Impacts module image
        m_btnRGBControls.Enabled = true;
        // If the user has not opened the panel, the toggle button is shown unchecked so that it
        // matches the hidden panel.
        if (!m_bShowRGBControls)
        {
          m_btnRGBControls.CheckState = false;
        }

        // The ranges are re-read from the server on every update, before any gain values are
        // pushed into the trackbars.
        InitRGBCameraControlRanges();

        if (bColorGainAvailable)
        {
          m_rbGainOptionRGBGain.Enabled = true;
        }
        else
        {
          m_rbGainOptionRGBGain.Enabled = false;
        }
        if (bWBAvailable)
        {
          m_rbGainOptionWB.Enabled = true;
        }
        else
        {
          m_rbGainOptionWB.Enabled = false;
        }

        // Check
        if (!bColorGainAvailable && !bWBAvailable)
        {
          m_rbGainOptionNone.Checked = true;
        }
      }
      else
      {
        if (bColorDetectorAvailable == true && bColorModeSelected == false)
        {
          m_cbColorCaptureMode.Enabled = false;
          m_cbColorCaptureMode.Visible = true;
          m_lblColorCaptureMode.Visible = true;
        }
        else
        {
          m_cbColorCaptureMode.Enabled = false;
          m_cbColorCaptureMode.Visible = false;
          m_lblColorCaptureMode.Visible = false;
        }

        // Clearing the flag here means the visibility assignment below hides the panel, and
        // ResizeRGBCameraControls stops reserving space for it.
        m_bShowRGBControls = false;
        m_btnRGBControls.Enabled = false;
        m_btnRGBControls.CheckState = false;
      }

      m_PanelRGBControls.Visible = m_bShowRGBControls;

      // After visibility changes, the module layout is recomputed and the control is repainted.
      ResizeControls();
      Invalidate();
    }
    protected void UpdateRGBCameraGainSettings()
    {
      // The active channel index is unboxed through uint before becoming an int. If no channel
      // matches, nothing below changes.
      int nIndex = (int)(uint)ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
      ServerStateNode_CameraChannel channel = GetChannelFromIndex(nIndex);

      if (channel != null)
      {
        BRABETIX.ECameraColorGainMode eColorGainMode = (BRABETIX.ECameraColorGainMode)((ServerStateNode_CameraChannel)channel).ColorGainMode.Value;

        // Each known gain mode checks exactly one radio button and enables only its own
        // subcontrols. An unrecognised mode leaves the radio buttons and enable states as they
        // were, but still refreshes the gain values.
        switch(eColorGainMode)
        {
          case BRABETIX.ECameraColorGainMode.eCameraGainNone:
          {
            m_rbGainOptionNone.Checked = true;
            m_rbGainOptionWB.Checked = false;
            m_rbGainOptionRGBGain.Checked = false;

            EnableRGBGainSubcontrolsRGB(false);
            EnableRGBGainSubcontrolsWB(false);
          }
          break;
          case BRABETIX.ECameraColorGainMode.eCameraGainWhiteBalance:
          {
            m_rbGainOptionNone.Checked = false;
            m_rbGainOptionWB.Checked = true;
            m_rbGainOptionRGBGain.Checked = false;

            EnableRGBGainSubcontrolsRGB(false);
            EnableRGBGainSubcontrolsWB(true);
          }
          break;
          case BRABETIX.ECameraColorGainMode.eCameraGain_RGB:
          {
            m_rbGainOptionNone.Checked = false;
            m_rbGainOptionWB.Checked = false;
            m_rbGainOptionRGBGain.Checked = true;

            EnableRGBGainSubcontrolsRGB(true);
            EnableRGBGainSubcontrolsWB(false);
          }
          break;
        }

        UpdateRGBCameraGainValues();
      }
    }
    /// <summary>
    /// Shows the channel's stored R, G and B gains only in manual RGB mode. In any other mode every
    /// bar and text box shows the trackbar minimum; for example, with a range of 0..255 all three
    /// read 0. Values go through ValueWithoutEvent, which keeps this refresh separate from the
    /// ValueChanged handlers wired at creation.
    /// </summary>
    protected void UpdateRGBCameraGainValues()
    {
      int nIndex = (int)(uint)ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
      ServerStateNode_CameraChannel channel = GetChannelFromIndex(nIndex);

      if (channel != null)
      {
        BRABETIX.ECameraColorGainMode eColorGainMode = (BRABETIX.ECameraColorGainMode)((ServerStateNode_CameraChannel)channel).ColorGainMode.Value;

        if (eColorGainMode == BRABETIX.ECameraColorGainMode.eCameraGain_RGB)
        {
          // RGB
          m_tbGainR.ValueWithoutEvent = ((ServerStateNode_CameraChannel)channel).ColorGainValueR.Value;
          m_txtboxGainR.Text = ((ServerStateNode_CameraChannel)channel).ColorGainValueR.Value.ToString();

          // RGB
          m_tbGainG.ValueWithoutEvent = ((ServerStateNode_CameraChannel)channel).ColorGainValueG.Value;
          m_txtboxGainG.Text = ((ServerStateNode_CameraChannel)channel).ColorGainValueG.Value.ToString();

          // RGB
          m_tbGainB.ValueWithoutEvent = ((ServerStateNode_CameraChannel)channel).ColorGainValueB.Value;
          m_txtboxGainB.Text = ((ServerStateNode_CameraChannel)channel).ColorGainValueB.Value.ToString();
        }
        else
        {
          // RGB
          m_tbGainR.ValueWithoutEvent = m_tbGainR.Minimum;
          m_txtboxGainR.Text = m_tbGainR.Minimum.ToString();

          // RGB
          m_tbGainG.ValueWithoutEvent = m_tbGainG.Minimum;
          m_txtboxGainG.Text = m_tbGainG.Minimum.ToString();

          // RGB
          m_tbGainB.ValueWithoutEvent = m_tbGainB.Minimum;
          m_txtboxGainB.Text = m_tbGainB.Minimum.ToString();
        }
      }
    }
    /// <summary>
    /// The server's capture mode is copied into the combo box only if it is a valid item index, 0
    /// to 3 here; out-of-range values leave the selection as it was. While the combo box is
    /// disabled the selection is cleared to -1, so nothing is displayed.
    /// </summary>
    protected void UpdateColorCaptureMode()
    {
      int nDefinedColorMode = ServerStateNode_Root.Instance.Camera.ColorCaptureMode.Value;

      if (nDefinedColorMode >= 0 && nDefinedColorMode < m_cbColorCaptureMode.Items.Count)
      {
        if (m_cbColorCaptureMode.Enabled)
        {
          m_cbColorCaptureMode.SelectedIndexWithoutEvent = nDefinedColorMode;
        }
        else
        {
          m_cbColorCaptureMode.SelectedIndexWithoutEvent = -1;
        }
      }
    }
    /// <summary>
    /// For a color format, the combo box is wrapped in a new ScanDependentEnabler. Otherwise any
    /// existing enabler releases the combo box and is disposed.
    /// </summary>
    protected void UpdateColorModeScanEnabler()
    {
      bool bFormatIsColor = ServerStateNode_Root.Instance.Camera.Format.IsColor.Value;

      // Allow color mode selection only if not scanning - and only if a 3 channel camera is active

      if (bFormatIsColor)
      {
        m_ColorCaptureModeScanDependentEnabler = new ScanDependentEnabler(m_cbColorCaptureMode);
      }
      else
      {
        if (m_ColorCaptureModeScanDependentEnabler != null)
        {
          m_ColorCaptureModeScanDependentEnabler.Remove(m_cbColorCaptureMode);
          m_ColorCaptureModeScanDependentEnabler.Dispose();
        }
      }
    }
    /// <summary>
    /// When bState is true, only the gain row matching the server's capture mode is enabled. For
    /// example, R-Channel only enables the R row and disables G and B; composite or an unknown mode
    /// enables all three. When bState is false, all rows are disabled. The reset button always
    /// follows bState alone.
    /// </summary>
    protected void EnableRGBGainSubcontrolsRGB(bool bState)
    {
      ECameraColorCaptureMode eColorCaptureMode = (ECameraColorCaptureMode)ServerStateNode_Root.Instance.Camera.ColorCaptureMode.Value;

      bool bRState = bState;
      bool bGState = bState;
      bool bBState = bState;

      if (bState)
      {
        switch (eColorCaptureMode)
        {
          case ECameraColorCaptureMode.eCameraComposite:
          {
            bRState = bState;
            bGState = bState;
            bBState = bState;
          }
          break;
          case ECameraColorCaptureMode.eCameraRChannelSelected:
          {
            bRState = bState;
            bGState = false;
            bBState = false;
          }
          break;
          case ECameraColorCaptureMode.eCameraGChannelSelected:
          {
            bRState = false;
            bGState = bState;
            bBState = false;
          }
          break;
          case ECameraColorCaptureMode.eCameraBChannelSelected:
          {
            bRState = false;
            bGState = false;
            bBState = bState;
          }
          break;
          default:
          {
          }
          break;

        }
      }

      m_tbGainR.Enabled = bRState;
      m_lblGainR.Enabled = bRState;
      m_txtboxGainR.Enabled = bRState;

      m_tbGainG.Enabled = bGState;
      m_lblGainG.Enabled = bGState;
      m_txtboxGainG.Enabled = bGState;

      m_tbGainB.Enabled = bBState;
      m_lblGainB.Enabled = bBState;
      m_txtboxGainB.Enabled = bBState;

      m_btnColorGainReset.Enabled = bState;
    }
    /// <summary>
    /// The white-balance button follows bState, except when the active channel's ContrastingMethod
    /// value is between 205 and 399, where it stays disabled. For example, 205 disables it, while
    /// 400 follows bState. With no active channel the button is left unchanged.
    /// </summary>
    protected void EnableRGBGainSubcontrolsWB(bool bState)
    {
      int nIndex = (int)(uint)ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
      ServerStateNode_CameraChannel channel = GetChannelFromIndex(nIndex);
      if (channel != null)
      {
        // Check the active filter block id for some LSM510V2 special cases
        if (channel.ContrastingMethod.Value >= 205 && channel.ContrastingMethod.Value < 400)
        {
          m_btnWBExecute.Enabled = false;
        }
        else
        {
          m_btnWBExecute.Enabled = bState;
        }
      }
    }
    /// <summary>
    /// Writes the blue gain to the active channel, mirrors it into the text box and notifies the
    /// observer. If no channel is active, the value is dropped and the text box is not updated.
    /// </summary>
    private void SubmitGainBValue(int nValue)
    {
      int nIndex = (int)(uint)ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
      ServerStateNode_CameraChannel channel = GetChannelFromIndex(nIndex);
      if (channel != null)
      {
        ((ServerStateNode_CameraChannel)channel).ColorGainValueB.Set((object)nValue);
        m_txtboxGainB.Text = nValue.ToString();
        m_Observer.Update();
      }
    }
    /// <summary>
    /// Does the same for the green gain: it writes to the active channel, mirrors the value into
    /// the text box and notifies the observer. If there is no channel, nothing happens.
    /// </summary>
    private void SubmitGainGValue(int nValue)
    {
      int nIndex = (int)(uint)ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
      ServerStateNode_CameraChannel channel = GetChannelFromIndex(nIndex);

      if (channel != null)
      {
        ((ServerStateNode_CameraChannel)channel).ColorGainValueG.Set((object)nValue);
        m_txtboxGainG.Text = nValue.ToString();
        m_Observer.Update();
      }
    }
    /// <summary>
    /// Does the same for the red gain, with the same handling when no channel is active.
    /// </summary>
    private void SubmitGainRValue(int nValue)
    {
      int nIndex = (int)(uint)ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
      ServerStateNode_CameraChannel channel = GetChannelFromIndex(nIndex);

      if (channel != null)
      {
        ((ServerStateNode_CameraChannel)channel).ColorGainValueR.Set((object)nValue);
        m_txtboxGainR.Text = nValue.ToString();
        m_Observer.Update();
      }
    }
    /// <summary>
    /// Passing true opens a modeless wait form; Invalidate followed by Update makes it paint
    /// immediately rather than waiting for the message loop. Passing false closes that form and
    /// clears the reference, so a later false call does nothing.
    /// </summary>
    private void ShowColorCameraWBRunningForm(bool bState)
    {
      if (bState)
      {
        m_ColorCameraWBRunningForm = new ColorCameraWBRunningForm();
        m_ColorCameraWBRunningForm.DisplayText = "Automatic Whitebalance is running. Please wait...";
        m_ColorCameraWBRunningForm.Show();
        m_ColorCameraWBRunningForm.BringToFront();
        m_ColorCameraWBRunningForm.Invalidate();
        m_ColorCameraWBRunningForm.Update();
      }
      else
      {
        if (m_ColorCameraWBRunningForm != null)
        {
          m_ColorCameraWBRunningForm.Close();
          m_ColorCameraWBRunningForm = null;
        }
      }
    }

    /// <summary>
    /// Create EM Gain controls and submit objects.
    /// </summary>
    protected void CreateEMGainControls()
    {
      m_LabelEMGain = new LMSLabel();
      m_LabelEMGain.Name = "m_LabelEMGain";
      m_LabelEMGain.Anchor = AnchorStyles.Top|AnchorStyles.Left;
      m_LabelEMGain.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      m_LabelEMGain.Text = ResObj.Instance.GetString("ID_ModuleImageWF_EMGain");
      
      m_TrackBarEMGain = new RALVONOTrackBar();
      m_TrackBarEMGain.Name = "m_TrackBarEMGain";
      m_TrackBarEMGain.Anchor = (AnchorStyles.Top|AnchorStyles.Left);
      m_TrackBarEMGain.ValueChanged += new EventHandler(m_TrackBarEMGain_ValueChanged);
      
      m_TextBoxEMGain = new RALVONOTextBox();
      m_TextBoxEMGain.Name = "m_TextBoxEMGain";
      m_TextBoxEMGain.Anchor = (AnchorStyles.Top|AnchorStyles.Left);
      m_TextBoxEMGain.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // With AutoSubmit set to false, the text box reports entries only through the TextSubmitted
      // handler registered below.
      m_TextBoxEMGain.AutoSubmit = false;
      m_TextBoxEMGain.TextSubmitted+=new EventHandler(m_TextBoxEMGain_TextSubmitted);
      
      Controls.Add(m_LabelEMGain);
      Controls.Add(m_TrackBarEMGain);
      Controls.Add(m_TextBoxEMGain);
      
      // Only the trackbar and text box get scan-dependent enablers; the label is not wrapped, so
      // it keeps its enabled state during a scan.
      m_TrackBarEMGainScanDependentEnabler = new ScanDependentEnabler(m_TrackBarEMGain);
      m_TrackBarEMGainScanDependentEnabler.Continuous = false;
      m_TextBoxEMGainScanDependentEnabler = new ScanDependentEnabler(m_TextBoxEMGain);
      m_TextBoxEMGainScanDependentEnabler.Continuous = false;
    }
    
    ///<summary>Updates the TickFrequency of TrackBarIntensity according to its 
    ///         Minimum and Maximum properties</summary>
    protected void UpdateTrackBarIntensityFrequency()
    {
      // Puts about five tick intervals across the range. For example, 0..100 gives a frequency of
      // 20. Abs handles a Minimum larger than Maximum, and a span under 5 divides to 0, which is
      // raised to 1.
      int freq = System.Math.Abs(m_TrackBarIntensity.Maximum-m_TrackBarIntensity.Minimum) / 5;
      if (freq <= 0)
        freq = 1;
      m_TrackBarIntensity.TickFrequency=freq;
    }
  }
}
