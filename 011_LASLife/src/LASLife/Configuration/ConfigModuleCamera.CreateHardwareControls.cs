/*
 * Builds the camera page's hardware control groups: mount magnification, image mirroring, speed
 * and port, camera switching, vertical pixel shift, and fan. Each Create method makes a group-box
 * panel and its child controls, wires their events, and adds the panel to m_TabPageBlank. The
 * camera-switch panel is the exception and goes on the form itself. Positions are worked out from
 * panels built earlier (m_PanelResolution, m_PanelColorMode, m_PanelDivider, m_LabelCCDMode), so
 * those must exist before these methods run, and the vertical-clock group must be created after
 * the speed-and-port group. InitCameraMirrorImage reads mirror state from the HWServerConnection
 * state tree into controls that CreateCameraMirrorImage must already have made.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.GUI;
using VelmeTro.General;
using SoftwarePatterns;

using HWServerConnection;
using LASLife.Modules;
using LASLife.Configuration;

namespace LASLife.Configuration
{
    public partial class ConfigModuleCamera : ConfigBaseModule
    {
        /// <summary>
        /// Adds a vertical divider to the right of the resolution panel, then the
        /// mount-magnification group to the right of that divider.
        /// </summary>
        protected void CreateComboMountMagnification()
        {
            // The panel caption uses the same resource string as m_LabelMountMag.
            m_PanelMountMag = new LMSControlPanel();
            m_PanelMountMag.PanelStyle = ControlPanelStyle.GroupBox;
            m_PanelMountMag.Floating = false;
            m_PanelMountMag.Text = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleCamera_LabelMountMag");
            m_PanelMountMag.CaptionLine = true;

            m_PanelDivider2 = new Panel();
            m_PanelDivider2.BackColor = LMSColor.GrayWhite;
            m_PanelDivider2.AutoScroll = false;
            // Anchoring to top and bottom lets the divider stretch with the tab page's height when
            // it is resized.
            m_PanelDivider2.Anchor = AnchorStyles.Top 
                | AnchorStyles.Bottom 
                | AnchorStyles.Left;

            m_LabelMountMag = new LMSLabel();
            m_LabelMountMag.Name = "m_LabelMountMag";
            m_LabelMountMag.Font = FontHelper.GetUnivers57Font(9, FontStyle.Bold);
            m_LabelMountMag.AutoSize = true;
            m_LabelMountMag.Anchor = AnchorStyles.Top 
                | AnchorStyles.Left;
            m_LabelMountMag.TextAlign = ContentAlignment.MiddleLeft;
            m_LabelMountMag.Text = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleCamera_LabelMountMag");

            // ReadOnly plus the SelectedIndexChanged handler means the value changes only by
            // picking from the list.
            m_ComboBoxMountMag = new LMSComboBox();
            m_ComboBoxMountMag.Name = "m_ComboBoxMountMag";
            m_ComboBoxMountMag.ReadOnly = true;
            m_ComboBoxMountMag.SelectedIndexChanged += new EventHandler(m_ComboBoxMountMag_SelectedIndexChanged);
            ScanDependentEnabler SCAN_DEPENDENCE_MOUNT_MAG = new ScanDependentEnabler(m_ComboBoxMountMag);

            m_LabelMountMag.Location = new Point(GAIN_CALIBRATION_ROI, 10);
            // The combo box sits GAIN_CALIBRATION_ROI pixels below the label's bottom. For
            // example, if the auto-sized label is 15 pixels high at y 10, its bottom is 25, and
            // the combo box starts at 25 plus that offset.
            m_ComboBoxMountMag.Location = new Point(30, m_LabelMountMag.Bottom + GAIN_CALIBRATION_ROI);
            m_ComboBoxMountMag.Size = new Size(150, m_ComboBoxMountMag.Size.Height);

            // m_PanelResolution must already be placed. The divider starts 10 pixels right of it,
            // 5 pixels from the top.
            m_PanelDivider2.Location = new Point(m_PanelResolution.Right + 10, 5);
            // This leaves a 5-pixel margin above and below. On a 400-pixel-high tab page, the
            // divider is 390 high and runs from y 5 to y 395.
            m_PanelDivider2.Size = new Size(3, m_TabPageBlank.Height - 10);
            m_PanelMountMag.Location = new Point(m_PanelDivider2.Right + 10, GAIN_CALIBRATION_ROI);
            // Copying the color-mode panel's size keeps this group matched to it. m_PanelColorMode
            // must already be sized.
            m_PanelMountMag.Size = m_PanelColorMode.Size;
            m_PanelMountMag.Controls.Add(m_ComboBoxMountMag);
            m_TabPageBlank.Controls.Add(m_PanelDivider2);
            m_TabPageBlank.Controls.Add(m_PanelMountMag);
        }

        /// <summary>
        /// Builds the mirror group with one check box per axis. Nothing here reads hardware state;
        /// InitCameraMirrorImage fills in the values afterwards.
        /// </summary>
        protected void CreateCameraMirrorImage()
        {
            m_PanelMirror = new LMSControlPanel();
            m_PanelMirror.PanelStyle = ControlPanelStyle.GroupBox;
            m_PanelMirror.Floating = false;
            m_PanelMirror.Text = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleCamera_LabelMirror");
            m_PanelMirror.CaptionLine = true;
            
            m_LabelMirror = new LMSLabel();
            m_LabelMirror.Name = "m_LabelColorMode";
            m_LabelMirror.Font = FontHelper.GetUnivers57Font(9, FontStyle.Bold);
            m_LabelMirror.AutoSize = true;
            m_LabelMirror.Anchor = AnchorStyles.Top 
                | AnchorStyles.Left;
            m_LabelMirror.TextAlign = ContentAlignment.MiddleLeft;
            m_LabelMirror.Text = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleCamera_LabelMirror");

            //  controls for X and Y mirroring 
            m_CheckBoxMirrorX = new LMSCheckBox();
            m_CheckBoxMirrorX.Name = "m_CheckBoxMirrorX";
            m_CheckBoxMirrorX.Anchor = AnchorStyles.Top 
                | AnchorStyles.Left;
            m_CheckBoxMirrorX.Text = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleCamera_Xaxis");
            m_CheckBoxMirrorX.CheckedChanged += new EventHandler(m_CheckBoxMirrorX_CheckedChanged);

            m_CheckBoxMirrorY = new LMSCheckBox();
            m_CheckBoxMirrorY.Name = "m_CheckBoxMirrorY";
            m_CheckBoxMirrorY.Anchor = AnchorStyles.Top 
                | AnchorStyles.Left;
            m_CheckBoxMirrorY.Text = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleCamera_Yaxis");
            m_CheckBoxMirrorY.CheckedChanged += new EventHandler(m_CheckBoxMirrorY_CheckedChanged);

            //  adjust locations 
            m_CheckBoxMirrorX.Location = new Point(m_LabelMirror.Left + 25, 30);
            // m_LabelMirror is never given a location, so its Left is the default 0 and the check
            // boxes sit at x 25. The X box spans y 30 to 55.
            m_CheckBoxMirrorX.Size = new Size(180,25);
            // The Y box starts 10 below the X box's bottom, spanning y 65 to 90. The panel then
            // lies GAIN_CALIBRATION_ROI below y 90.
            m_CheckBoxMirrorY.Location = new Point(m_LabelMirror.Left + 25, m_CheckBoxMirrorX.Bottom + 10);
            m_CheckBoxMirrorY.Size = new Size(180,25);
            m_PanelMirror.Location = new Point(m_LabelMirror.Left, m_CheckBoxMirrorY.Bottom + GAIN_CALIBRATION_ROI);
            m_PanelMirror.Size = new Size(0,0);
            // The final size comes from m_PanelColorMode, which replaces the zero size set on the
            // line before.
            m_PanelMirror.Size = m_PanelColorMode.Size;

            m_PanelMirror.Controls.Add(m_CheckBoxMirrorX);
            m_PanelMirror.Controls.Add(m_CheckBoxMirrorY);
            m_TabPageBlank.Controls.Add(m_PanelMirror);
        }

        /// <summary>
        /// Loads mirror capability and the current X/Y mirror flags from the server state. It must
        /// run after CreateCameraMirrorImage, because it dereferences the controls that method
        /// creates.
        /// </summary>
        protected void InitCameraMirrorImage()
        {
            // The (bool) casts unbox the Get() results, so each Get() must return a boxed bool.
            // Any other type throws here.
            m_bCanDoMirror = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoMirror.Get();
            m_PanelMirror.Enabled = m_bCanDoMirror;
            m_LabelMirror.Enabled = m_bCanDoMirror;
            // The check boxes take the server's mirror values even when mirroring is unsupported.
            // In that case they are only disabled and hidden along with the panel.
            m_CheckBoxMirrorX.Checked = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.MirrorX.Get();
            m_CheckBoxMirrorX.Visible = true;
            m_CheckBoxMirrorX.Enabled = m_bCanDoMirror;
            m_CheckBoxMirrorY.Checked = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.MirrorY.Get();
            m_CheckBoxMirrorY.Visible = true;
            m_CheckBoxMirrorY.Enabled = m_bCanDoMirror;
            // Visibility is set last and follows the capability flag. A camera that cannot mirror
            // shows no mirror group at all.
            m_PanelMirror.Visible = m_bCanDoMirror;
        }

        /// <summary>
        /// Builds the speed-and-port group in the column right of m_PanelDivider, directly under
        /// the resolution panel.
        /// </summary>
        protected void CreateSpeedAndPortControls()
        {
            m_PanelSpeedAndPortRoper = new LMSControlPanel();
            m_PanelSpeedAndPortRoper.PanelStyle = ControlPanelStyle.GroupBox;
            m_PanelSpeedAndPortRoper.Floating = false;
            m_PanelSpeedAndPortRoper.Text = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleCamera_LabelSpeedAndPort");
            m_PanelSpeedAndPortRoper.CaptionLine = true;

            m_LabelSpeedAndPort = new LMSLabel();
            m_LabelSpeedAndPort.Name = "m_LabelSpeedAndPort";
            m_LabelSpeedAndPort.Font = FontHelper.GetUnivers57Font(9, FontStyle.Bold);
            m_LabelSpeedAndPort.AutoSize = true;
            m_LabelSpeedAndPort.Anchor = AnchorStyles.Top 
                | AnchorStyles.Left;
            m_LabelSpeedAndPort.TextAlign = ContentAlignment.MiddleLeft;
            m_LabelSpeedAndPort.Text = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleCamera_LabelSpeedAndPort");

            m_ComboBoxSpeedAndPort = new LMSComboBox();
            m_ComboBoxSpeedAndPort.Name = "m_ComboBoxSpeedAndPort";
            m_ComboBoxSpeedAndPort.ReadOnly = true;
            m_ComboBoxSpeedAndPort.SelectedIndexChanged += new EventHandler(m_ComboBoxSpeedAndPort_SelectedIndexChanged);

            m_LabelSpeedAndPort.Location = new Point(GAIN_CALIBRATION_ROI, 10);
            m_ComboBoxSpeedAndPort.Location = new Point(30, m_LabelSpeedAndPort.Bottom + GAIN_CALIBRATION_ROI);
            m_ComboBoxSpeedAndPort.Size = new Size(150, m_ComboBoxSpeedAndPort.Size.Height);
            // The position depends on both m_PanelDivider and m_PanelResolution. The size copies
            // the resolution panel, so the groups in this column line up.
            m_PanelSpeedAndPortRoper.Location = new Point(m_PanelDivider.Right + 10, m_PanelResolution.Bottom + GAIN_CALIBRATION_ROI);
            m_PanelSpeedAndPortRoper.Size = m_PanelResolution.Size;
            m_PanelSpeedAndPortRoper.Controls.Add(m_ComboBoxSpeedAndPort);
            m_TabPageBlank.Controls.Add(m_PanelSpeedAndPortRoper);
        }

        /// <summary>
        /// Builds the camera-switch group: a selector plus Load and Set-as-Default buttons. The
        /// captions are literal strings rather than resource lookups.
        /// </summary>
        protected void CreateCameraSwitchControls()
        {
            m_PanelCameraSwitch = new LMSControlPanel();
            m_PanelCameraSwitch.PanelStyle = ControlPanelStyle.GroupBox;
            m_PanelCameraSwitch.Floating = false;
            m_PanelCameraSwitch.Text = "Set Camera to";
            m_PanelCameraSwitch.CaptionLine = true;
            // This group uses fixed coordinates and size instead of being placed relative to other
            // panels.
            m_PanelCameraSwitch.Location = new Point(543, 23);
            m_PanelCameraSwitch.Size = new Size(250, 78);
            // The group is shown only when the server reports two-camera support. The same
            // unboxing rule applies: CanDo2Cameras.Get() must return a bool.
            m_PanelCameraSwitch.Visible = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDo2Cameras.Get();
            m_ComboBoxCameraSwitch = new LMSComboBox();
            m_ComboBoxCameraSwitch.Name = "m_ComboBoxCameraSwitch";
            m_ComboBoxCameraSwitch.SelectedIndexChanged += new EventHandler(m_ComboBoxCameraSwitch_SelectedIndexChanged);
            m_ComboBoxCameraSwitch.Location = new Point(5, 22);
            m_ComboBoxCameraSwitch.Size = new Size(240, 17);
            ScanDependentEnabler SCAN_DEPENDENCE_CAMERA_SWITCH = new ScanDependentEnabler(m_ComboBoxCameraSwitch);
            m_ButtonCameraSwitch = new LMSButton();
            m_ButtonCameraSwitch.Text = "Load Camera";
            m_ButtonCameraSwitch.Width = 119;
            // The buttons sit 2 pixels under the combo box. Each is 119 wide: the first spans x 5
            // to 124, and the second starts at 126 and ends at 245, inside the 250-wide panel.
            m_ButtonCameraSwitch.Location = new Point(m_ComboBoxCameraSwitch.Left, m_ComboBoxCameraSwitch.Bottom + 2);
            m_ButtonCameraSwitch.Click += new EventHandler(m_ButtonCameraSwitch_Click);
            ScanDependentEnabler SCAN_DEPENDENCE_CAMERA0_SWITCHAPPLY = new ScanDependentEnabler(m_ButtonCameraSwitch);
            m_ButtonCameraDefault = new LMSButton();
            m_ButtonCameraDefault.Text = "Set as Default";
            m_ButtonCameraDefault.Width = 119;
            m_ButtonCameraDefault.Location = new Point(m_ButtonCameraSwitch.Right + 2, m_ComboBoxCameraSwitch.Bottom + 2);
            m_ButtonCameraDefault.Click += new EventHandler(m_ButtonCameraDefault_Click);
            ScanDependentEnabler SCAN_DEPENDENCE_CAMERA0_SWITCHDEFAULT = new ScanDependentEnabler(m_ButtonCameraDefault);
            m_PanelCameraSwitch.Controls.Add(m_ComboBoxCameraSwitch);
            m_PanelCameraSwitch.Controls.Add(m_ButtonCameraSwitch);
            m_PanelCameraSwitch.Controls.Add(m_ButtonCameraDefault);
            // Added to the form's own Controls rather than m_TabPageBlank, so it is not a child of
            // that tab page.
            this.Controls.Add(m_PanelCameraSwitch);
        }

        /// <summary>
        /// Builds the vertical pixel-shift group with two combo boxes, one for shift speed and one
        /// for clock voltage. It must run after CreateSpeedAndPortControls, because it is placed
        /// below m_PanelSpeedAndPortRoper.
        /// </summary>
        protected void CreateVerticalClockControls()
        {
            m_PanelVerticalClockSpeed = new LMSControlPanel();
            m_PanelVerticalClockSpeed.PanelStyle = ControlPanelStyle.GroupBox;
            m_PanelVerticalClockSpeed.Floating = false;
            m_PanelVerticalClockSpeed.Text = "Set vertical pixel shift to";
            m_PanelVerticalClockSpeed.CaptionLine = true;

            m_ComboBoxVerticalClockSpeed = new LMSComboBox();
            m_ComboBoxVerticalClockSpeed.Name = "m_ComboBoxVerticalClockSpeed";
            m_ComboBoxVerticalClockSpeed.ReadOnly = true;
            m_ComboBoxVerticalClockSpeed.SelectedIndexChanged += new EventHandler(m_ComboBoxVerticalClockSpeed_SelectedIndexChanged);

            m_ComboBoxVerticalClkVoltage = new LMSComboBox();
            m_ComboBoxVerticalClkVoltage.Name = "m_ComboBoxVerticalClkVoltage";
            m_ComboBoxVerticalClkVoltage.ReadOnly = true;
            m_ComboBoxVerticalClkVoltage.SelectedIndexChanged += new EventHandler(m_ComboBoxVerticalClkVoltage_SelectedIndexChanged);

            m_ComboBoxVerticalClockSpeed.Location = new Point(30, 30);
            m_ComboBoxVerticalClockSpeed.Size = new Size(150, m_ComboBoxVerticalClockSpeed.Size.Height);
            // The voltage box sits 10 pixels under the speed box. Its height is taken from the
            // speed box, so both are the same size.
            m_ComboBoxVerticalClkVoltage.Location = new Point(30, m_ComboBoxVerticalClockSpeed.Bottom + 10);
            m_ComboBoxVerticalClkVoltage.Size = new Size(150, m_ComboBoxVerticalClockSpeed.Size.Height);
            // This stacks the group in the same column as the speed-and-port group,
            // GAIN_CALIBRATION_ROI below it.
            m_PanelVerticalClockSpeed.Location = new Point(m_PanelDivider.Right + 10, m_PanelSpeedAndPortRoper.Bottom + GAIN_CALIBRATION_ROI);
            m_PanelVerticalClockSpeed.Size = m_PanelResolution.Size;
            m_PanelVerticalClockSpeed.Controls.Add(m_ComboBoxVerticalClockSpeed);
            m_PanelVerticalClockSpeed.Controls.Add(m_ComboBoxVerticalClkVoltage);
            m_TabPageBlank.Controls.Add(m_PanelVerticalClockSpeed);
        }

        /// <summary>
        /// Writes the chosen list position straight to the server's VClockVoltageIndex, so the
        /// combo box item order must match the server's index order.
        /// </summary>
        void m_ComboBoxVerticalClkVoltage_SelectedIndexChanged(object sender, EventArgs e)
        {
            HWServerConnection.ServerStateNode_Root.Instance.Camera.VClockVoltageIndex.Set(m_ComboBoxVerticalClkVoltage.SelectedIndex);
            // m_Observer.Update runs after the value is set, so whatever it refreshes sees the new
            // index.
            m_Observer.Update();
        }

        /// <summary>
        /// Same pattern as the voltage handler: the speed combo box's index goes to
        /// VShiftSpeedIndex, then observers are updated.
        /// </summary>
        void m_ComboBoxVerticalClockSpeed_SelectedIndexChanged(object sender, EventArgs e)
        {
            HWServerConnection.ServerStateNode_Root.Instance.Camera.VShiftSpeedIndex.Set(m_ComboBoxVerticalClockSpeed.SelectedIndex);
            m_Observer.Update();
        }

		/// <summary>
		/// Builds the fan group: a trackbar, a text box for typed values, and three labels. It is
		/// wrapped so a failure during construction is logged rather than thrown to the caller.
		/// </summary>
		protected void CreateCameraFanSettings()
		{
            try
            {
                m_PanelFan = new LMSControlPanel();
                m_PanelFan.PanelStyle = ControlPanelStyle.GroupBox;
                m_PanelFan.Floating = false;
                m_PanelFan.Text = "Fan Settings";
                m_PanelFan.CaptionLine = true;

                m_LabelFan = new LMSLabel();
                m_LabelFan.Name = "m_LabelFan";
                m_LabelFan.AutoSize = true;
                m_LabelFan.Anchor = AnchorStyles.Top
                    | AnchorStyles.Left;
                m_LabelFan.TextAlign = ContentAlignment.MiddleLeft;
                m_LabelFan.Text = "Test Fan Test";


                // The trackbar draws a blue-to-white gradient fill. Its width is read from
                // m_PanelFan before the panel is sized further down.
                m_TrackBarFanControl = new RALVONOTrackBar();
                m_TrackBarFanControl.Name = "m_TrackBarFanControl";
                m_TrackBarFanControl.TickFrequency = 1;
                m_TrackBarFanControl.Width = m_PanelFan.Width - 25;
                m_TrackBarFanControl.ColorFiller = true;
                m_TrackBarFanControl.GradientFillColor_1 = Color.Blue;
                m_TrackBarFanControl.GradientFillColor_2 = Color.White;
                m_TrackBarFanControl.UseGradientFillColoring = true;
                m_TrackBarFanControl.ValueChanged += new EventHandler(m_TrackBarFan_ValueChanged);
                m_TrackBarFanControl.Size = new Size(m_PanelFan.Width - 25, 32);

                m_TextBoxFan = new RALVONOTextBox();
                m_TextBoxFan.Name = "m_TextBoxFan";
                m_TextBoxFan.Anchor = AnchorStyles.Top
                    | AnchorStyles.Left;
                m_TextBoxFan.TextAlign = HorizontalAlignment.Right;
                // With AutoSubmit off, the value is handled through the TextSubmitted event rather
                // than on every keystroke.
                m_TextBoxFan.AutoSubmit = false;
                m_TextBoxFan.Enabled = true;
                m_TextBoxFan.Size = new Size(40, 23);
                m_TextBoxFan.TextSubmitted += new EventHandler(m_TextBoxFan_TextSubmitted);

                // The horizontal position comes from m_LabelCCDMode, which must already exist. The
                // vertical position leaves room for the text box above: 30 plus 23 puts the
                // trackbar's top at y 53.
                m_TrackBarFanControl.Location = new Point(m_LabelCCDMode.Left + 25, 30 + m_TextBoxFan.Height);
                // The text box is right-aligned 10 pixels inside the trackbar's right edge and 2
                // pixels above it. With the top at 53, it spans y 28 to 51.
                m_TextBoxFan.Location = new Point(m_TrackBarFanControl.Right - m_TextBoxFan.Width-10, m_TrackBarFanControl.Top - m_TextBoxFan.Height-2);

                m_LabelFanIntensityA = new LMSLabel();
                m_LabelFanIntensityA.Name = "m_LabelFanIntensityA";
                m_LabelFanIntensityA.Anchor = AnchorStyles.Top
                    | AnchorStyles.Left;
                m_LabelFanIntensityA.TextAlign = ContentAlignment.MiddleCenter;
                m_LabelFanIntensityA.BackColor = Color.Transparent;
                m_LabelFanIntensityA.ForeColor = Color.Black;
                // The A and B labels sit 1 pixel under the trackbar, at its left end and near its
                // right end. They get no text here.
                m_LabelFanIntensityA.Location = new Point(m_TrackBarFanControl.Left, m_TrackBarFanControl.Bottom + 1);
                m_LabelFanIntensityA.Size = new Size(35, 15);

                m_LabelFanIntensityB = new LMSLabel();
                m_LabelFanIntensityB.Name = "m_LabelFanIntensityB";
                m_LabelFanIntensityB.Anchor = AnchorStyles.Top
                    | AnchorStyles.Left;
                m_LabelFanIntensityB.TextAlign = ContentAlignment.MiddleCenter;
                m_LabelFanIntensityB.BackColor = Color.Transparent;
                m_LabelFanIntensityB.ForeColor = Color.Black;
                m_LabelFanIntensityB.Location = new Point(m_TrackBarFanControl.Right-30, m_TrackBarFanControl.Bottom + 1);
                m_LabelFanIntensityB.Size = new Size(35, 15);

                m_LabelFanIntensityC = new LMSLabel();
                m_LabelFanIntensityC.Name = "m_LabelFanIntensityC";
                m_LabelFanIntensityC.Anchor = AnchorStyles.Top
                    | AnchorStyles.Left;
                m_LabelFanIntensityC.TextAlign = ContentAlignment.MiddleLeft;
                m_LabelFanIntensityC.BackColor = Color.Transparent;
                m_LabelFanIntensityC.ForeColor = Color.Black;
                m_LabelFanIntensityC.Text = "Fan Speed";
                m_LabelFanIntensityC.Size = new Size(70, 23);
                // This centers the 70-wide caption over the trackbar and aligns its bottom with
                // the text box. A bottom of 51 minus height 23 gives y 28, level with the text
                // box.
                m_LabelFanIntensityC.Location = new Point(m_TrackBarFanControl.Left + m_TrackBarFanControl.Width / 2 - m_LabelFanIntensityC.Width / 2, m_TextBoxFan.Bottom - m_LabelFanIntensityC.Height);


                // The panel is sized like m_PanelResolution, but no location is set here.
                m_PanelFan.Size = m_PanelResolution.Size;
                m_PanelFan.Controls.Add(m_TextBoxFan);
                m_PanelFan.Controls.Add(m_LabelFanIntensityA);
                m_PanelFan.Controls.Add(m_LabelFanIntensityB);
                m_PanelFan.Controls.Add(m_LabelFanIntensityC);
                m_PanelFan.Controls.Add(m_TrackBarFanControl);
                m_TabPageBlank.Controls.Add(m_PanelFan);
            }
            catch (System.Exception e)
            {
                // If any step above throws, the exception is traced and printed to the console and
                // the method returns normally. Controls created before the failure stay assigned
                // but may never be added to the tab page.
                SoftwarePatterns.DebugSystem.Trace(e.ToString());
                System.Console.WriteLine("Exception :" + e.Message);
            }
		}
    }
}
