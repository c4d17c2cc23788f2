/*
 * Builds and lays out the camera configuration tab as a set of captioned panels on one tab page.
 * CreateControls first builds every panel through its Create methods and then fills them through
 * the Init methods. It ends by sizing the tab from the resolution panel alone. RelocateTabControls
 * then moves the panels to suit the camera capabilities read from the hardware server state tree
 * and the m_bCanDo flags. It stacks optional panels below one another and grows the tab control to
 * fit the lowest one. The Create methods run in a fixed order because later panels take their
 * position and size from panels built earlier.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using VelmeTro.GUI;
using VelmeTro.General;

using LASLife.Modules;

using SoftwarePatterns;

namespace LASLife.Configuration
{
	public partial class ConfigModuleCamera : ConfigBaseModule
	{
        /// <summary>
        /// Places panels in three columns split by the two divider panels: the left column under
        /// the colour mode panel, the middle one right of m_PanelDivider and the right one right of
        /// m_PanelDivider2. Each optional panel is anchored to the bottom of the panel above it for
        /// this set of capabilities. The steps therefore run top to bottom, and a panel can be
        /// moved more than once, with the last assignment winning. For example,
        /// m_PanelOnlineMaxProjection is placed early and may then be moved below the fan, vertical
        /// clock or dual light panel.
        /// </summary>
        protected override void RelocateTabControls()
        {
            // The base layout runs first, and every position below is then set on top of it.
            base.RelocateTabControls();

            // Both of these capability flags are read from the server state each time the layout
            // runs; they are not kept in fields.
            bool bCanDoAdvancedCameraFeatures = HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoCameraAdvancedFeatures.Value;

            bool bcanDoEMGainCalibration = HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoEMGainCalibration.Value;

            // Each column starts 10 pixels after the right edge of the panel to its left. With
            // m_PanelColorMode.Right at 200, the 3-pixel-wide divider goes to x 210 (Right 213)
            // and the resolution panel to x 223.
            m_PanelDivider.Location = new Point(m_PanelColorMode.Right + 10, m_PanelDivider.Location.Y);
            m_PanelResolution.Location = new Point(m_PanelDivider.Right + 10, m_PanelResolution.Location.Y);
            // The speed and port panel shares the middle column's x position with the resolution
            // panel but keeps its own vertical position.
            m_PanelSpeedAndPortRoper.Location = new Point(m_PanelDivider.Right + 10, m_PanelSpeedAndPortRoper.Location.Y);

            m_PanelDivider2.Location = new Point(m_PanelResolution.Right + 10, m_PanelDivider2.Location.Y);
            m_PanelMountMag.Location = new Point(m_PanelDivider2.Right + 10, m_PanelMountMag.Location.Y);

            // The mirror panel goes under colour mode. GAIN_CALIBRATION_ROI is the vertical gap
            // between stacked panels throughout this method. The histogram is aligned with the
            // mirror's top in the right column.
            m_PanelMirror.Location = new Point(m_PanelColorMode.Left, m_PanelColorMode.Bottom + GAIN_CALIBRATION_ROI);
            m_PanelHistogram.Location = new Point(m_PanelDivider2.Right + 10, m_PanelMirror.Location.Y);

						// This is the default slot for the max projection panel, directly under
						// the speed and port panel; the fan, vertical clock and dual light steps
						// below can move it further down.
						m_PanelOnlineMaxProjection.Location = new Point(m_PanelDivider.Right + 10, m_PanelSpeedAndPortRoper.Bottom + GAIN_CALIBRATION_ROI);

            // Hot spot support is queried from the server here and again before the height
            // calculation, while the dual light and cooler steps test the
            // m_bCanDoHotSpotCorrection field.
            bool CanDoHotSpotCorrection = (bool) HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoHotSpotCorrection.Get();

            if (CanDoHotSpotCorrection)
            {
                // The hot spot panel takes the slot under the mirror panel.
                m_PanelHotSpot.Location = new Point(m_PanelMirror.Left, m_PanelMirror.Bottom + GAIN_CALIBRATION_ROI);
            }

            // Temperature and CCD mode compete for the slot under the mirror panel, or under
            // colour mode when there is no mirror.
            if (m_bCanDoTemperature )
            {
                if (m_bCanDoMirror)
                {
                    m_PanelTemperature.Location = new Point(m_PanelMirror.Left, m_PanelMirror.Bottom+GAIN_CALIBRATION_ROI);
                }
                else
                {
                    m_PanelTemperature.Location = new Point(m_PanelColorMode.Left, m_PanelColorMode.Bottom + GAIN_CALIBRATION_ROI);
                }
                
            }

            // When there is CCD mode but no temperature panel, CCD mode alone takes the slot the
            // temperature panel would otherwise use.
            if ( m_bCanDoCCDmode && !m_bCanDoTemperature )
            {
                if (m_bCanDoMirror)
                {
                    m_PanelCCDMode.Location = new Point(m_PanelMirror.Left, m_PanelMirror.Bottom + GAIN_CALIBRATION_ROI);
                }
                else
                {
                    m_PanelCCDMode.Location = new Point(m_PanelColorMode.Left, m_PanelColorMode.Bottom + GAIN_CALIBRATION_ROI);

                }
            }

            // With both panels, CCD mode is placed first, because the temperature panel's Y is
            // computed from m_PanelCCDMode.Bottom.
            if (m_bCanDoCCDmode && m_bCanDoTemperature)
            {
                if (m_bCanDoMirror)
                {
                    m_PanelCCDMode.Location = new Point(m_PanelMirror.Left, m_PanelMirror.Bottom + GAIN_CALIBRATION_ROI);
                    m_PanelTemperature.Location = new Point(m_PanelMirror.Left, m_PanelCCDMode.Bottom + GAIN_CALIBRATION_ROI);
                }
                else
                {
                    m_PanelCCDMode.Location = new Point(m_PanelColorMode.Left, m_PanelColorMode.Bottom + GAIN_CALIBRATION_ROI);
                    m_PanelTemperature.Location = new Point(m_PanelColorMode.Left, m_PanelCCDMode.Bottom + GAIN_CALIBRATION_ROI);
                }
            }

            // Vertical shift speed support decides whether the fan goes into the middle column or
            // under the temperature panel.
            bool m_bCanDoVSSpeed = (bool) HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoVShiftSpeed.Get();
            // Without vertical shift speed, the fan fills the middle column under speed and port
            // when a temperature panel exists, and max projection is pushed below the fan.
            // Otherwise the fan falls back to the slot under colour mode.
            if (m_bCanDoFanControl && !m_bCanDoVSSpeed )
            {
                if (m_bCanDoTemperature)
                {
                    m_PanelFan.Location = new Point(m_PanelSpeedAndPortRoper.Left, m_PanelSpeedAndPortRoper.Bottom + GAIN_CALIBRATION_ROI);
                    m_PanelOnlineMaxProjection.Location = new Point(m_PanelFan.Left, m_PanelFan.Bottom + GAIN_CALIBRATION_ROI);
                }
                else
                {
                    m_PanelFan.Location = new Point(m_PanelColorMode.Left, m_PanelColorMode.Bottom + GAIN_CALIBRATION_ROI);
                }
                   
            }
            else if (m_bCanDoFanControl )
            {
                // With vertical shift speed available, the fan stacks under the temperature panel
                // at wherever that panel currently sits.
                m_PanelFan.Location = new Point(m_PanelTemperature.Left, m_PanelTemperature.Bottom + GAIN_CALIBRATION_ROI);
             
            }

            if (m_bCanDoVSSpeed)
            {
                // The histogram height is the reset button's bottom plus 15, and the temperature
                // panel is given the same height so the two match.
                m_PanelHistogram.Height = m_ResetButton.Bottom + 15;
                m_PanelTemperature.Height = m_PanelHistogram.Height;

                
                m_PanelVerticalClockSpeed.Location = new Point(m_PanelDivider.Right + 10, m_PanelVerticalClockSpeed.Location.Y);
                // Max projection goes under whichever of the speed and port and the vertical clock
                // panels ends lower. For example, bottoms of 180 and 240 put it at 240 plus the
                // gap.
                m_PanelOnlineMaxProjection.Location = new Point(m_PanelDivider.Right + 10, Math.Max(m_PanelSpeedAndPortRoper.Bottom + GAIN_CALIBRATION_ROI, m_PanelVerticalClockSpeed.Bottom + GAIN_CALIBRATION_ROI));                
            }

            // The dual light panel is placed by the first matching branch over the fan,
            // temperature, CCD mode, cooler and hot spot flags. Only the first branch also moves
            // max projection, putting it under the dual light panel. The last branch falls back to
            // the slot under colour mode.
            if (m_bCanDoDualLightMode)
            {
                if ( m_bCanDoFanControl && m_bCanDoTemperature)
                {
                    // The panel above dual light is speed and port when vertical shift speed
                    // exists, and the fan panel otherwise.
                    m_PanelDualLightMode.Location = new Point(m_PanelDivider.Right + 10, (m_bCanDoVSSpeed ? m_PanelSpeedAndPortRoper.Bottom : m_PanelFan.Bottom) + GAIN_CALIBRATION_ROI);
                    m_PanelOnlineMaxProjection.Location = new Point(m_PanelDivider.Right + 10, m_PanelDualLightMode.Bottom + GAIN_CALIBRATION_ROI);
                }
                else if (m_bCanDoFanControl && !m_bCanDoTemperature)
                {
                    m_PanelDualLightMode.Location = new Point(m_PanelFan.Left, m_PanelFan.Bottom + GAIN_CALIBRATION_ROI);
                }
                else if (m_bCanDoCCDmode )
                {
                    m_PanelDualLightMode.Location = new Point(m_PanelCCDMode.Left, m_PanelCCDMode.Bottom + GAIN_CALIBRATION_ROI);
                }
                else if (m_bCanDoCoolerControl && m_bCanDoHotSpotCorrection)
                {
                    m_PanelDualLightMode.Location = new Point(m_PanelOnlineMaxProjection.Left, m_PanelOnlineMaxProjection.Bottom + GAIN_CALIBRATION_ROI);
                }
                else if (m_bCanDoHotSpotCorrection)
                {
                    m_PanelDualLightMode.Location = new Point(m_PanelCCDMode.Left, m_PanelHotSpot.Bottom + GAIN_CALIBRATION_ROI);
                }
                else
                {
                    m_PanelDualLightMode.Location = new Point(m_PanelColorMode.Left, m_PanelColorMode.Bottom + GAIN_CALIBRATION_ROI);

                }
                
            }

            // Cooler mode sits in the left column under the hot spot panel when the hot spot field
            // is set, and directly under colour mode otherwise.
            if (m_bCanDoCoolerControl)
            {
                if (m_bCanDoHotSpotCorrection)
                {
                    m_PanelCoolerMode.Location = new Point(m_PanelColorMode.Left, m_PanelHotSpot.Bottom + GAIN_CALIBRATION_ROI);
                }
                else
                {
                    m_PanelCoolerMode.Location = new Point(m_PanelColorMode.Left, m_PanelColorMode.Bottom + GAIN_CALIBRATION_ROI);
                }
            }

            // maxy tracks the lowest bottom edge among the placed panels. It starts from max
            // projection and the histogram, which are counted in every case, and each optional
            // panel that is present can raise it.
            int maxy = Math.Max(m_PanelOnlineMaxProjection.Bottom, m_PanelHistogram.Bottom);

            if (m_bCanDoGainCalibrationControls)
            {
                // Gain calibration controls go under the histogram. Test controls take that same
                // spot only when there are no gain calibration controls; otherwise they go under
                // max projection.
                m_PanelGainCalibrationControls.Location = new Point(m_PanelHistogram.Left, m_PanelHistogram.Bottom + GAIN_CALIBRATION_ROI);
                maxy = Math.Max(maxy, m_PanelGainCalibrationControls.Bottom);
            }
            if (this.m_bCanDoTestControls)
            {
                if (!m_bCanDoGainCalibrationControls)
                {
                    m_PanelTestControls.Location = new Point(m_PanelHistogram.Left, m_PanelHistogram.Bottom + GAIN_CALIBRATION_ROI);
                }
                else
                {
                    m_PanelTestControls.Location = new Point(m_PanelOnlineMaxProjection.Left, m_PanelOnlineMaxProjection.Bottom + GAIN_CALIBRATION_ROI);
                }
                maxy = Math.Max(maxy, m_PanelTestControls.Bottom);
            }

            // Visibility of the advanced features panel follows the server flag. When shown, it
            // goes under colour mode, under the mirror, or under the histogram when cooler control
            // is present.
            m_PanelAdvancedCameraFeatures.Visible = bCanDoAdvancedCameraFeatures;
            if (bCanDoAdvancedCameraFeatures)
            {
                if (!m_bCanDoMirror && !m_bCanDoCoolerControl)
                {
                    m_PanelAdvancedCameraFeatures.Location = new Point(m_PanelColorMode.Left, m_PanelColorMode.Bottom + GAIN_CALIBRATION_ROI);
                }
                else if (!m_bCanDoCoolerControl)
                {
                    m_PanelAdvancedCameraFeatures.Location = new Point(m_PanelMirror.Left, m_PanelMirror.Bottom + GAIN_CALIBRATION_ROI);
                }
                else
                {
                    m_PanelAdvancedCameraFeatures.Location = new Point(m_PanelHistogram.Left, m_PanelHistogram.Bottom + GAIN_CALIBRATION_ROI);
                }
            }

            if (bcanDoEMGainCalibration)
            {
                // EM gain calibration is stacked in the left column under the bottom of the
                // advanced features panel.
                m_PanelEMGainCalibration.Location = new Point(m_PanelColorMode.Left, m_PanelAdvancedCameraFeatures.Bottom + GAIN_CALIBRATION_ROI);
                maxy = Math.Max(maxy, m_PanelEMGainCalibration.Bottom);
            }

            // Each remaining optional panel adds its bottom to maxy only when its capability flag
            // is set, so panels that were not placed for this camera do not stretch the tab.
            if (m_bCanDoTemperature)
            {
                maxy = Math.Max(maxy, m_PanelTemperature.Bottom);
            }


            if ((bool) HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoHotSpotCorrection.Get())
            {
                maxy = Math.Max(maxy, m_PanelHotSpot.Bottom);
            }
            if (m_bCanDoFanControl)
            {
                maxy = Math.Max(maxy, m_PanelFan.Bottom);
            }
        
            if (m_bCanDoDualLightMode)
            {
                maxy = Math.Max(maxy, m_PanelDualLightMode.Bottom);
            }
            if (bCanDoAdvancedCameraFeatures)
            {
                maxy = Math.Max(maxy, m_PanelAdvancedCameraFeatures.Bottom);
            }
            if (m_bCanDoCoolerControl)
            {
                maxy = Math.Max(maxy, m_PanelCoolerMode.Bottom);
            }

            // Value controls are resized after all panels are placed and before the heights are
            // set.
            ResizeValueControls();

            // The tab control height becomes maxy plus GAIN_CALIBRATION_EMSTEPSIZE, and the size
            // is assigned only when the height differs from the current one.
            if (m_TabControl.Height != maxy + GAIN_CALIBRATION_EMSTEPSIZE)
            {
                m_TabControl.Size = new Size(m_TabControl.Size.Width, maxy + GAIN_CALIBRATION_EMSTEPSIZE);
            }
            // The module's own height is tied to the bottom of the binning value label plus 15,
            // not to the tab control.
            if (this.Height != m_LabelBinningValue.Bottom + 15)
            {
                this.Height = m_LabelBinningValue.Bottom + 15;
            }
        }


		//-----------------------------------------------------------------------------
		// InitModule
		//-----------------------------------------------------------------------------
		protected override void InitModule()
		{
			// Sets the caption, control name and help bitmap from the resource library. It also
			// stores temperature control support in m_bCanDoTemperature, the flag that
			// RelocateTabControls and DisposeTempTicker test.
			this.Text = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleCamera_Caption");
			Name = "ConfigModuleCamera";
			m_Bitmap_help  = ResLibrary.ResObj.Instance.GetBitmap("ID_Bitmap_Chain");
			m_bCanDoTemperature = (bool) HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoTemperatureControl.Get();
		}		
		//-----------------------------------------------------------------------------
		// CreateControls
		//-----------------------------------------------------------------------------
		protected override void CreateControls()
		{
			// The Create methods run first and in this order because later ones read panels made
			// earlier. The resolution panel and divider take their position and size from
			// m_PanelColorMode, and max projection reads m_PanelDivider, m_PanelSpeedAndPortRoper
			// and m_PanelResolution.
			CreateColorModeControls();
			CreateComboResolution();
			CreateComboMountMagnification();
			CreateCameraMirrorImage();
			CreateCurrentValueControls();
			CreateSpeedAndPortControls();
			CreateVerticalClockControls();
			CreateGammaControls();
			CreateOnlineMaxProjectionControls();
			CreateCameraTemperatureSettings();
			CreateCCDModeControls();
			CreateFactoryButtonControls();
			CreateHotspotCorecctionControls();
			CreateCameraSwitchControls();
			CreateDualLightModeControls();
            CreateCameraFanSettings();
			CreateTestControls();
			CreateGainCalibrationControls();
			CreateAdvancedCameraFeaturesControls();
            CreateCoolerModeControls();
            CreateEMGainCalibrationControls();

			// The Init methods form a second pass that fills the controls built above, starting
			// only after every Create call has run.
			InitColorModeControls();
			InitResolutionControls();
			InitMountMagnificationControls();
			InitCameraMirrorImage();
			InitCurrentValues();
			InitSpeedAndPortList();
			InitGammaControls();
			InitOnlineMaxProjection();
			InitCameraTemperatureSettings();
			InitCCDModeControls();
			InitFactoryDefaultControls();
			InitVerticalClockSpeedControls();
			InitVerticalClockVoltageControls();
			InitHotSpotCorrectionControls();
			InitCameraSwitchComboBox();
			InitDualLightModeControls();
			InitDescriptionControls();
            InitCameraFanSettings();
            InitTestControls();
			InitGainCalibrationControls();
            InitEMGainCallibrtationControls();
            InitAdvancedCameraFeaturesControls();
            InitCoolerModeControls();

			// The initial tab height covers only the first row, ending at the resolution panel
			// plus GAIN_CALIBRATION_EMSTEPSIZE. RelocateTabControls recomputes it from every
			// placed panel.
			m_TabControl.Size = new Size(m_TabControl.Size.Width, m_PanelResolution.Bottom + GAIN_CALIBRATION_EMSTEPSIZE);
			Height = m_LabelBinningValue.Bottom + 15;
		}

        //-----------------------------------------------------------------------------
        // DisposeTempTicker
        //-----------------------------------------------------------------------------
        protected void DisposeTempTicker()
        {
            // The ticker is stopped only when temperature control is supported and the ticker
            // exists; the null check covers a module where it was never created.
            if (m_bCanDoTemperature && m_tTemperatureStatus != null)
                m_tTemperatureStatus.Stop();
        }

		//-----------------------------------------------------------------------------
		// InitDescriptionControls
		//-----------------------------------------------------------------------------
		protected void InitDescriptionControls()
		{
			// The hardware and firmware labels each pair a resource caption with a string read
			// from the server state: the camera name and the camera version.
			// UpdateDescriptionControls runs after these labels are filled.
			m_PictureBox.Image = ((Image) ResLibrary.ResObj.Instance.GetBitmap("ID_Config_Camera_enable"));

			m_LabelHWIdentifier.Text = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleCamera_HWIdentifier");
			m_LabelHWDescription.Text = (string) HWServerConnection.ServerStateNode_Root.Instance.Camera.CameraName.Get();

			m_LabelFWIdentifier.Text = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleCamera_FWIdentifier");
			m_LabelFWDescription.Text = (string) HWServerConnection.ServerStateNode_Root.Instance.Camera.CameraVersion.Get();

			UpdateDescriptionControls();
		}
		//-----------------------------------------------------------------------------
		// CreateColorModeControls
		//-----------------------------------------------------------------------------
		protected void CreateColorModeControls()
		{
			bool CanDoColour = (bool) HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoColour.Get();

			// The panel is a non-floating toolbar-style panel with a caption line, titled with the
			// same resource string as the label.
			m_PanelColorMode 								= new LMSControlPanel();
			m_PanelColorMode.PanelStyle 					= ControlPanelStyle.Toolbar;
			m_PanelColorMode.Floating 						= false;
			m_PanelColorMode.Text							= ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleCamera_LabelColorMode");
			m_PanelColorMode.CaptionLine					= true;

			m_LabelColorMode								= new LMSLabel();
			m_LabelColorMode.Name							= "m_LabelColorMode";
			m_LabelColorMode.Font 							= FontHelper.GetUnivers57Font(9, FontStyle.Bold);
			m_LabelColorMode.AutoSize 						= true;
			m_LabelColorMode.Anchor 						= AnchorStyles.Top | AnchorStyles.Left;
			m_LabelColorMode.TextAlign 						= System.Drawing.ContentAlignment.MiddleLeft; 
			m_LabelColorMode.Text 							= ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleCamera_LabelColorMode"); 

			// Only the colour button gets a CheckedChanged handler here, and both buttons start
			// unchecked.
			m_RButtonColor 									= new LMSRadioButton();
			m_RButtonColor.Name 							= "m_RButtonColor";
			m_RButtonColor.Anchor 							= AnchorStyles.Top | AnchorStyles.Left;
			m_RButtonColor.Text 							= ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleCamera_RadioButtonColor");
			m_RButtonColor.Checked 							= false;
			m_RButtonColor.CheckedChanged					+= new EventHandler(m_RButtonColor_CheckedChanged);

			m_RButtonNoColor 								= new LMSRadioButton();
			m_RButtonNoColor.Name 							= "m_RButtonNoColor";
			m_RButtonNoColor.Anchor 						= AnchorStyles.Top | AnchorStyles.Left;
			m_RButtonNoColor.Text 							= ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleCamera_RadioButtonNoColor"); 
			m_RButtonNoColor.Checked 						= false;

			// The buttons are placed from the label's Left, which is 0 for a new control that was
			// never moved. Colour goes at (25,30) and is 180 by 25, so its Bottom is 55. No-colour
			// then starts at y 65 and ends at Bottom 90 and Right 205.
			m_RButtonColor.Location							= new Point(m_LabelColorMode.Left + 25,30);
			m_RButtonColor.Size								= new Size(180,25);

			m_RButtonNoColor.Location						= new Point(m_LabelColorMode.Left + 25,m_RButtonColor.Bottom+10);
			m_RButtonNoColor.Size							= new Size(180,25);

			m_PanelColorMode.Location						= new Point(GAIN_CALIBRATION_ROI,GAIN_CALIBRATION_ROI);
			// The panel wraps the buttons with a 10-pixel right margin and a GAIN_CALIBRATION_ROI
			// bottom margin, giving a width of 215 in the example above. The resolution panel
			// reuses this size.
			m_PanelColorMode.Size							= new Size(m_RButtonNoColor.Right+10,m_RButtonNoColor.Bottom + GAIN_CALIBRATION_ROI);

			// Each radio button gets its own ScanDependentEnabler, kept in the ColorEnabler
			// fields.
			ColorEnabler									= new ScanDependentEnabler(m_RButtonColor);
			ColorEnabler1									= new ScanDependentEnabler(m_RButtonNoColor);
			                                                                        
			m_PanelColorMode.Controls.Add(m_RButtonColor);
			m_PanelColorMode.Controls.Add(m_RButtonNoColor);
			                                                                        
			m_TabPageBlank.Controls.Add(m_PanelColorMode);
		}

		//-----------------------------------------------------------------------------
		// CreateComboResolution
		//-----------------------------------------------------------------------------
		protected void CreateComboResolution()
		{
			m_PanelResolution = new LMSControlPanel();
			m_PanelResolution.PanelStyle = ControlPanelStyle.Toolbar;
			m_PanelResolution.Floating = false;
			m_PanelResolution.Text = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleCamera_LabelResolution");
			m_PanelResolution.CaptionLine = true;			

			// The divider is a grey strip, anchored top and bottom so that it stretches with the
			// tab page.
			m_PanelDivider 									= new Panel();
			m_PanelDivider.BackColor 						= LMSColor.GrayWhite;
			m_PanelDivider.AutoScroll 						= false;
			m_PanelDivider.Anchor 							= AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;

			m_LabelResolution 								= new LMSLabel();
			m_LabelResolution.Name 							= "m_LabelResolution";
			m_LabelResolution.Font 							= FontHelper.GetUnivers57Font(9, FontStyle.Bold);
			m_LabelResolution.AutoSize 						= true;
			m_LabelResolution.Anchor 						= AnchorStyles.Top | AnchorStyles.Left;
			m_LabelResolution.TextAlign 					= System.Drawing.ContentAlignment.MiddleLeft; 
			m_LabelResolution.Text 							= ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleCamera_LabelResolution"); 

			m_ComboBoxResolution 							= new LMSComboBox();
			m_ComboBoxResolution.Name 						= "m_ComboBoxResolution";
			m_ComboBoxResolution.ReadOnly 					= true;
			m_ComboBoxResolution.SelectedIndexChanged		+= new EventHandler(m_ComboBoxResolution_SelectedIndexChanged);
            ScanDependentEnabler m_ComboBoxResolutionEnabler= new ScanDependentEnabler(m_ComboBoxResolution);

			// The combo box sits at x 30 under the label with a GAIN_CALIBRATION_ROI gap; it is
			// 150 wide and keeps its default height.
			m_LabelResolution.Location 						= new Point(GAIN_CALIBRATION_ROI,10); 
			m_ComboBoxResolution.Location					= new Point(30, m_LabelResolution.Bottom + GAIN_CALIBRATION_ROI);
			m_ComboBoxResolution.Size 						= new Size(150,m_ComboBoxResolution.Size.Height);  

			// The divider starts 10 pixels right of the colour panel and is 3 pixels wide. Its
			// height is the page height minus 10, so it runs from y 5 to 5 pixels short of the
			// bottom of the tab page.
			m_PanelDivider.Location							= new Point(m_PanelColorMode.Right+10, 5);
			m_PanelDivider.Size								= new Size(3, m_TabPageBlank.Height-10);
                                                            
			m_PanelResolution.Location						= new Point(m_PanelDivider.Right + 10,GAIN_CALIBRATION_ROI);
			// The resolution panel copies the colour panel's size so that the two top panels
			// match.
			m_PanelResolution.Size							= m_PanelColorMode.Size;
                                                            
			m_PanelResolution.Controls.Add(m_ComboBoxResolution);
			                                                                         
			m_TabPageBlank.Controls.Add(m_PanelDivider);
			m_TabPageBlank.Controls.Add(m_PanelResolution);
		}

		//-----------------------------------------------------------------------------
		// CreateOnlineMaxProjectionControls
		//-----------------------------------------------------------------------------
		protected void CreateOnlineMaxProjectionControls()
		{
			m_PanelOnlineMaxProjection = new LMSControlPanel();
			m_PanelOnlineMaxProjection.PanelStyle = ControlPanelStyle.Toolbar;
			m_PanelOnlineMaxProjection.Floating = false;
			m_PanelOnlineMaxProjection.Text = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleCamera_LabelMaxProjection");
			m_PanelOnlineMaxProjection.CaptionLine = true;			
			
			// The checkbox reacts to Click rather than CheckedChanged.
			m_CheckBoxOnlineMaxProjection = new LMSCheckBox();
			m_CheckBoxOnlineMaxProjection.Name = "m_CheckBoxOnlineMaxProjection";
			m_CheckBoxOnlineMaxProjection.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_CheckBoxOnlineMaxProjection.Text = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleSettings_LabelOnlineMaxProjection");
			m_CheckBoxOnlineMaxProjection.Click += new EventHandler(m_CheckBoxOnlineMaxProjection_Click);
			// The checkbox is widened by 60 pixels beyond its default width.
			m_CheckBoxOnlineMaxProjection.Width = m_CheckBoxOnlineMaxProjection.Width + 60;

			m_CheckBoxOnlineMaxProjection.Location			= new Point(10,30);

			// The panel is placed in the middle column under the speed and port panel, which must
			// already exist. Its width matches the resolution panel, and its height is fixed at
			// 100.
			m_PanelOnlineMaxProjection.Location					= new Point(m_PanelDivider.Right + 10,m_PanelSpeedAndPortRoper.Bottom+GAIN_CALIBRATION_ROI);
			m_PanelOnlineMaxProjection.Size						= new Size(m_PanelResolution.Size.Width, 100);

			m_PanelOnlineMaxProjection.Controls.Add(m_CheckBoxOnlineMaxProjection);  

			m_TabPageBlank.Controls.Add(m_PanelOnlineMaxProjection);
		}

	}
}
