/*
 * Keeps the fluorochrome panel in step with camera-channel server state and builds and drives the
 * LED illumination panels. UpdateWFChannelChanges is called for each channel and checks each
 * observed entry with HasEntryChanged, calling the matching refresh method. The LED part of that
 * refresh runs only when the notified channel is the active one. CreateLEDControls builds one
 * ModuleSingleLEDChannel per microscope LED wavelength; user edits on those controls are sent as
 * commands, and server values flow back through UpdateAllILLEDValues and the UpdateILLED* methods.
 * The coded slider mode decides which of the lamp and LED panels is enabled, and contrast-method
 * extension panels are looked up in m_dictCMExtPanels by contrasting-method ID, with key 0 as the
 * fallback.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Xml.Schema;
using System.Windows.Forms;
using System.Collections.Generic;

using CommonDataStructures;
using SoftwarePatterns;

using MacroInterface;

using VelmeTro.SubControls;
using VelmeTro.GUI;

using HWServerConnection;

using BRABETIX; // TCSLIB must be located before LAS.GUILIB at the use list because of base type TCSLIB.Windows in LMSAutoFocusWindow


using GUILogic;

namespace LASLife.Modules
{
	/// <summary>
	/// Panel containing the controls to select fluorochromes in the acquisition
	/// </summary>
	public partial class ModuleFluorochrome : Control
	{
		#region Observer methods

		/// <summary>
		/// Called with the channel's index and two flags that decide whether the channel toolbar
		/// may be rebuilt. Checks are independent, so several refreshes can run in one call, and a
		/// refresh shared by two changed entries (for example UpdateFilterCubeControls after both
		/// FluoCubePos and ContrastingMethod change) runs once for each.
		/// </summary>
		private void UpdateWFChannelChanges(
			int nIndex, ServerStateNode_CameraChannel channel, bool bStandardWFChannel, bool bUpdateOnATLBlockChange)
		{			
			// Update toolbar of channels only if the index of the change isn't that of the Autofocus channel (no standard WFChannel)
            
			if (bStandardWFChannel || bUpdateOnATLBlockChange)
			{			
				// A non-standard channel only gets here when bUpdateOnATLBlockChange is true, so
				// the second operand always rebuilds for it. A standard channel rebuilds only when
				// IsActive changed.
				if (m_Observer.HasEntryChanged(channel.IsActive) || (!bStandardWFChannel && (bUpdateOnATLBlockChange != false)))
				{
                    // reload the channel names (also updates the ToolBar correctly)
                    InitChannelToolBar();
				}
			}

			// The dye text is only shown while the GIST extensions flag is set, whatever DyeName
			// holds.
			if (m_bGISTShowExtensions && m_Observer.HasEntryChanged(channel.DyeName))
			{
				// DyeName.Value is cast straight to string, so a non-string value would throw
				// InvalidCastException.
				ShowGISTDyeText( (string) channel.DyeName.Value );
			}

			// A cube position change affects the contrast-method and filter-cube controls and the
			// LED values shown for the active channel.
			if (m_Observer.HasEntryChanged(channel.FluoCubePos))
			{
				UpdateContrastMethodControls();
				UpdateFilterCubeControls();
				UpdateAllILLEDValues();
			}
        
			// A contrasting-method change also refreshes the spin-disk controls and picks the
			// matching extension panel, which FluoCubePos changes do not.
			if (m_Observer.HasEntryChanged(channel.ContrastingMethod))
			{
				UpdateContrastMethodControls();
				UpdateFilterCubeControls();
				UpdateSpinDiskControls();
				UpdateAllILLEDValues();
				UpdateContrastMethodExtensionPanel();
			}

			if(m_Observer.HasEntryChanged(channel.ASIFilterWheelPos))
			{   
				UpdateASIFilterWheel();
			}

            if (m_Observer.HasEntryChanged(channel.TIRFLaserWavelength))
            {
                UpdateWaveLength();
            }

			if (m_Observer.HasEntryChanged(channel.SpinDiskFilterSetPos))
			{
				UpdateSpinDiskControls();
			}


			// Both spin-disk method entries lead to the same refresh. If both change,
			// UpdateSDMethod runs twice.
			if (m_Observer.HasEntryChanged(channel.IsSDContrastingMethod))
			{
				UpdateSDMethod();
			}

			if (m_Observer.HasEntryChanged(channel.UseSpinDisk))
			{
				UpdateSDMethod();
			}


			// Focus offset and RFC state are shown in the button's context menu, so the menu is
			// rebuilt when either changes.
			if (m_Observer.HasEntryChanged(channel.RelFocusZPosition) || m_Observer.HasEntryChanged(channel.IsRFCSet))
			{
				// Skips button 0 and the last button. Example: with 5 buttons only indices 1 to 3
				// get a new menu, and any index outside the button range is ignored.
				if( (nIndex >= 1) && (nIndex < m_ToolBarChannels.Buttons.Count-1) ) //Exclude Autofocus-channel
				{
					ToolBarBtn ButtonConfocal = m_ToolBarChannels.Buttons[nIndex];
					CreateContextMenu(ButtonConfocal);
				}
			}



			#region ILLED 
			// The LED section below runs only on systems that report CanDoILLED.
			bool bIsILLEDSystem		= (bool) ServerStateNode_Root.Instance.Microscope.CanDoILLED.Get();
			// Indices below 3000 are shifted down by one before they are compared with
			// ActiveChannelIndex. Example: nIndex 2 matches active index 1, while an index of 3000
			// or more is compared unshifted.
			int  nChannelIndexMod1	= ( nIndex < 3000) ? (nIndex-1) : nIndex;

			uint unActiveChnIndex= (uint) ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
			int nCurrChnCount = (int) unActiveChnIndex;
			// The LED controls show only the active channel, so LED list changes on any other
			// channel are ignored.
			if(bIsILLEDSystem && nCurrChnCount == nChannelIndexMod1)
			{
				if(m_Observer.HasEntryChanged(channel.ILLEDIntensityList))
				{
					Array aILLLEDIntensityList = (Array)channel.ILLEDIntensityList.Get();
					UpdateILLEDIntensities(aILLLEDIntensityList);

				}

				if(m_Observer.HasEntryChanged(channel.ILLEDActiveStateList))
				{
					Array aILLLEDActiveStateList = (Array) channel.ILLEDActiveStateList.Get();
					UpdateILLEDActiveStates(aILLLEDActiveStateList);
				}

				if(m_Observer.HasEntryChanged(channel.ILLEDValidStateList))
				{
					Array aILLLEDValidStateList = (Array) channel.ILLEDValidStateList.Get();
					UpdateILLEDValidStates(aILLLEDValidStateList);
				}

				// Runs each time the active channel is notified on an ILLED system, even when none
				// of the three lists changed.
				UpdateILLEDCodedSliderMode();

			}
			#endregion ILLED 
			
			// Only TIRF fast-switching changes refresh the active extension panel here; other
			// extension-panel refreshes come through UpdateContrastMethodExtensionPanel.
			if (m_Observer.HasEntryChanged(channel.TIRFFastIlluminationSwitchingMode))
			{
				UpdateTIRFFastIlluminationSwitchingControls();
			}

			if (m_Observer.HasEntryChanged(channel.IsGISTBackpumpingEnabled))
			{
				UpdateGISTBackpumpingSettings();
			}

			if (m_Observer.HasEntryChanged(channel.LightPathSettingsChanged))
			{
				UpdateOnlineShadingCorrectionLightPathChangeState();
			}

		}

		private void m_ButtonAutoFocusHSLUTSelection_Click(object sender, EventArgs e)
		{
			SetNewAutoFocusHSLUT();
		}

		/// <summary>
		/// Marks the autofocus channel caption with a trailing asterisk while ChangeChannelConfFlag
		/// is set. The flag is read even when the control does not exist yet, but nothing is
		/// written then.
		/// </summary>
		private void ShowAutoFocusHSChangeState()
		{
			//Set Changed Status
			bool bChanged = (bool)ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.WFChannel.ChangeChannelConfFlag.Get();
			if (m_AFHSChannelControl != null)
			{	
				if (bChanged)
					m_AFHSChannelControl.TextLeft = "Autofocus-Channel*";
				else
					m_AFHSChannelControl.TextLeft = "Autofocus-Channel";
			}
		}
		#endregion Observer methods



		#region LED Panel

		/// <summary>
		/// Creates the LED illumination controls.
		/// </summary>
		private void CreateLEDControls()
		{

			#region Create LinkLabel Controls
			// The link label sits inside m_LinkLabelLEDControl, which sits inside
			// m_BackgroundLinkLabelLEDPanel. Only the outermost panel is added to this control.
			m_LinkLabelLED					= new LMSLinkLabel();
			m_LinkLabelLED.Anchor			= AnchorStyles.Top | AnchorStyles.Left;
			m_LinkLabelLED.TextAlign		= ContentAlignment.MiddleCenter;

			m_LinkLabelLED.Size				= new Size(70, 25);
			m_LinkLabelLED.Location			= new Point(5,5);
			m_LinkLabelLED.Name				= "m_LinkLabelTIRF";
			m_LinkLabelLED.Text				= "LED Illumination";
			m_LinkLabelLED.LinkClicked		+= new LinkLabelLinkClickedEventHandler(m_LinkLabel_Clicked);
			m_LinkLabelLED.Visible			= true;

			m_LinkLabelLEDControl					= new LMSControlPanel();
			m_LinkLabelLEDControl.CaptionLine		= false;
			m_LinkLabelLEDControl.Size				= new Size(80, 35);
			m_LinkLabelLEDControl.Location			= new Point(5, 5);
			m_LinkLabelLEDControl.CornerType		= RoundedCorner.All;
			m_LinkLabelLEDControl.Name				= "m_LinkLabelLEDControl";
			m_LinkLabelLEDControl.PanelStyle		= ControlPanelStyle.Caption;
			m_LinkLabelLEDControl.Dock					= System.Windows.Forms.DockStyle.Fill;
			m_LinkLabelLEDControl.Visible			= true;

			// Panel to represent transparent interiour being able to overlap borders	
			m_BackgroundLinkLabelLEDPanel					= new TransparentBackgroundPanel();
			// This panel starts hidden, and unlike the two LED background panels it is not put in
			// m_ScanObservedControls.
			m_BackgroundLinkLabelLEDPanel.Anchor			= AnchorStyles.Top | AnchorStyles.Left;
			m_BackgroundLinkLabelLEDPanel.Location			= new Point(  10,  10);
			m_BackgroundLinkLabelLEDPanel.Name				= "m_BackgroundLinkLabelLEDPanel";
			m_BackgroundLinkLabelLEDPanel.Size				= new Size(85,40);
			m_BackgroundLinkLabelLEDPanel.BackColor			= Color.Transparent;
			m_BackgroundLinkLabelLEDPanel.Visible			= false;
      
			m_LinkLabelLEDControl.Controls.Add(m_LinkLabelLED);	
			m_BackgroundLinkLabelLEDPanel.Controls.Add(m_LinkLabelLEDControl);	
			#endregion  Create LinkLabel Controls

			#region Create Control Panels

			// Panel to represent transparent interiour being able to overlap borders	
			m_BackGroundLEDChannelsPanel					= new TransparentBackgroundPanel();
			m_BackGroundLEDChannelsPanel.Anchor				= AnchorStyles.Top | AnchorStyles.Left;
			m_BackGroundLEDChannelsPanel.Location			= new Point(10,10);
			m_BackGroundLEDChannelsPanel.Name				= "m_BackGroundLEDControlPanel";
			m_BackGroundLEDChannelsPanel.Size				= new Size(200, 200);
			m_BackGroundLEDChannelsPanel.BackColor			= Color.Transparent;
      
			// The coded slider gets its own transparent background panel so it can be placed apart
			// from the channel sliders.
			m_BackGroundLEDCodedSliderPanel					= new TransparentBackgroundPanel();
			m_BackGroundLEDCodedSliderPanel.Anchor			= AnchorStyles.Top | AnchorStyles.Left;
			m_BackGroundLEDCodedSliderPanel.Location		= new Point(10,10);
			m_BackGroundLEDCodedSliderPanel.Name			= "m_BackGroundLEDCodedSliderPanel";
			m_BackGroundLEDCodedSliderPanel.Size			= new Size(220, 50);
			m_BackGroundLEDCodedSliderPanel.BackColor		= Color.Transparent;

			// Control Panel
			m_LEDChannelsControlPanel						= new LMSControlPanel();
			m_LEDChannelsControlPanel.CaptionLine			= true;
			m_LEDChannelsControlPanel.CornerType			= RoundedCorner.All;
			m_LEDChannelsControlPanel.Name					= "m_LEDControlPanel";
			m_LEDChannelsControlPanel.PanelStyle			= ControlPanelStyle.Caption;
			m_LEDChannelsControlPanel.Text					= "LED Illumination";
			m_LEDChannelsControlPanel.Dock					= System.Windows.Forms.DockStyle.Fill;
			m_LEDChannelsControlPanel.Visible				= true;

			// Control Panel
			m_LEDCodedSliderControlPanel					= new LMSControlPanel();
			m_LEDCodedSliderControlPanel.CaptionLine		= false;
			m_LEDCodedSliderControlPanel.CornerType			= RoundedCorner.All;
			m_LEDCodedSliderControlPanel.Name				= "m_LEDCodedSliderControlPanel";
			m_LEDCodedSliderControlPanel.PanelStyle			= ControlPanelStyle.Caption;
			m_LEDCodedSliderControlPanel.Text				= "LED Illumination - Mirrorhouse";
			m_LEDCodedSliderControlPanel.Dock				= System.Windows.Forms.DockStyle.Fill;
			m_LEDCodedSliderControlPanel.Visible			= true;

			// Controls
			m_LEDCodedSliderControl				= new ModuleLEDCodedSlider();
	
			m_LEDCodedSliderControl.Location	= new Point(5,5);

			m_LEDCodedSliderControlPanel.Controls.Add(m_LEDCodedSliderControl);
			#endregion Create Control Panels

			#region INIT profile dependent individual LED & Mirror-Slider Controls

			// Get the LED wavelengths of the microscope and create one channel control per wavelength
			Array ArrayOfLEDWavelengths = (Array) ServerStateNode_Root.Instance.Microscope.ILLEDIllumination.ILLEDWavelengthList.Get();
			// With DEBUGSHOWLED set and no wavelengths reported, five built-in wavelengths are
			// used so the panel can still be laid out.
			if(DEBUGSHOWLED && ArrayOfLEDWavelengths.Length == 0)
			{
				ArrayOfLEDWavelengths = new int[5] {365, 405, 470, 530, 590};
			}
			// With an empty wavelength array no channel controls are created and
			// m_ListOfSingleLEDChannels is not assigned here. The background panels are still
			// added below.
			if (ArrayOfLEDWavelengths.Length >= 1)
			{
                int nMaxChannelsPerRow = 2;
				int nXSizeOfChannel = 38;
				int nYSizeOfChannel = 170;
				int nLeftOffset = 2;
				int nRightOffset = 8;
				int nFreeSpacesTillLeftPanelBorder = 0;
                // Up to two LEDs use 40-pixel columns centred in a two-column area. Example: one
                // LED gives free space (2-1)*40 = 40, start X 10+20 = 30 and panel width 2*40+20 =
                // 100; two LEDs start at X 10 in the same 100-pixel panel.
                if (ArrayOfLEDWavelengths.Length <= nMaxChannelsPerRow)
				{
					nXSizeOfChannel = 40;
					nLeftOffset = 10;
					nRightOffset = 10;
                    nFreeSpacesTillLeftPanelBorder = (nMaxChannelsPerRow - ArrayOfLEDWavelengths.Length)*nXSizeOfChannel;
                    Point StartPointSingleLEDChannelArea = new Point(nLeftOffset + (nFreeSpacesTillLeftPanelBorder/2), 25); 
                    m_BackGroundLEDChannelsPanel.Size		= new Size(nMaxChannelsPerRow*nXSizeOfChannel + (nLeftOffset + nRightOffset), 200);
                    m_ListOfSingleLEDChannels = CreateListOfSingleLEDChannelControls
						(
							ArrayOfLEDWavelengths, 
                            StartPointSingleLEDChannelArea,
							nXSizeOfChannel, 
							nYSizeOfChannel
						);
				}
				else
				{
					// More than two LEDs go in a single row of 38-pixel columns sized to fit.
					// Example: five LEDs give a panel width of 5*38 + (3+8) = 201 and start at X
					// 3.
					nLeftOffset = 3;
					nRightOffset = 8;
					Point StartPointSingleLEDChannelArea = new Point(nLeftOffset, 25); 
					nMaxChannelsPerRow = ArrayOfLEDWavelengths.Length;
					m_BackGroundLEDChannelsPanel.Size		= new Size(nMaxChannelsPerRow*nXSizeOfChannel + (nLeftOffset + nRightOffset), 200);
					m_ListOfSingleLEDChannels = CreateListOfSingleLEDChannelControls
						(
							ArrayOfLEDWavelengths, 
							StartPointSingleLEDChannelArea,
							nXSizeOfChannel, 
							nYSizeOfChannel
						);
				}
				


                if (m_ListOfSingleLEDChannels.Count > 0)
				{
					// Each channel control is added to the captioned LED panel, whose visual order
					// follows the wavelength array.
					foreach (ModuleSingleLEDChannel ChannelControl in m_ListOfSingleLEDChannels)
					{
						m_LEDChannelsControlPanel.Controls.Add(ChannelControl);

					}
				}
			}
			#endregion INIT profile dependent individual LED Controls

			#region Finally add GUI
			// Each control panel fills its transparent background panel (Dock Fill), and the
			// background panels are the ones placed on this control.
			m_BackGroundLEDChannelsPanel.Controls.Add(m_LEDChannelsControlPanel);
            m_BackGroundLEDCodedSliderPanel.Controls.Add(m_LEDCodedSliderControlPanel);

			this.Controls.Add(m_BackGroundLEDChannelsPanel);
			this.Controls.Add(m_BackGroundLEDCodedSliderPanel);
			this.Controls.Add(m_BackgroundLinkLabelLEDPanel);

			// Only the two LED panels are registered as scan-observed; the link-label panel is
			// not.
			m_ScanObservedControls.Add(m_BackGroundLEDChannelsPanel);
			m_ScanObservedControls.Add(m_BackGroundLEDCodedSliderPanel);
			#endregion
			
		}

		/// <summary>
		/// Creates the list of single LED channel controls.
		/// </summary>
		/// <param name="ArrayOfLEDWavelengths">The array of LED Channels/Wavelengths.</param>
		/// <param name="nXSize">Width of the controls.</param>
		/// <param name="nYSize">Height of the controls.</param>
		/// <param name="StartPoint">The start point of the first control.</param>
		private List<ModuleSingleLEDChannel> CreateListOfSingleLEDChannelControls(Array ArrayOfLEDWavelengths, Point StartPoint,
			int nXSize, int nYSize)
		{
			// Places controls side by side, each starting nXSize to the right of the previous one.
			// Example: start X 3, nXSize 38 puts control j=2 at X 79. Returns an empty list when
			// the array is empty.
			List<ModuleSingleLEDChannel> ListOfControls = new List<ModuleSingleLEDChannel>();
			int nMaxChannels = ArrayOfLEDWavelengths.Length;
			if (nMaxChannels >= 1)
			{
				for (int j = 0; j < nMaxChannels; j++)
				{
					ModuleSingleLEDChannel theModuleSingleLEDChannel = new ModuleSingleLEDChannel();

					theModuleSingleLEDChannel.Name			= "m_LEDChn" + j.ToString() + "Slider";
					theModuleSingleLEDChannel.Location		= new Point(StartPoint.X + (j * nXSize), StartPoint.Y);
					theModuleSingleLEDChannel.Size			= new Size(nXSize, nYSize);
					theModuleSingleLEDChannel.Visible		= true;
		
					// The starting intensity of j*10 stays until UpdateILLEDIntensities writes
					// server values.
					theModuleSingleLEDChannel.Intensity		= j*10;
					// The colour is derived from the wavelength. Unboxing with (int) requires each
					// element to be a boxed int; any other element type throws
					// InvalidCastException.
					theModuleSingleLEDChannel.LaserColor	= VelmeTro.Drawing.Draw.GetColorFromWaveLength((int) ArrayOfLEDWavelengths.GetValue(j));
					// ChannelNo is the array position and is later sent as the command position,
					// so control order must match the server's LED list order.
					theModuleSingleLEDChannel.ChannelNo		= j;
					theModuleSingleLEDChannel.Active		= false;

					// convert from array of ints into an int
					int nWavelength = (int) ArrayOfLEDWavelengths.GetValue(j);
					theModuleSingleLEDChannel.Wavelength = nWavelength;

					// wire event
					theModuleSingleLEDChannel.ValueChanged += new EventHandler(SingleILLEDChannel_IntensityValueChanged);
					theModuleSingleLEDChannel.ActiveChanged += new EventHandler(SingleILLEDChannel_ActiveStateChanged);

					ListOfControls.Add(theModuleSingleLEDChannel);
				}
			}
			return ListOfControls;
		}

		/// <summary>
		/// Sends the slider's active state for its LED position. The command is sent only if the
		/// active channel index resolves to a channel, although the channel itself is not passed to
		/// the command.
		/// </summary>
		private void SingleILLEDChannel_ActiveStateChanged(object sender, EventArgs e)
		{
			ModuleSingleLEDChannel ModSingleILLEDChannel = (ModuleSingleLEDChannel) sender;
			int nChannelNo = ModSingleILLEDChannel.ChannelNo;
			bool bState = ModSingleILLEDChannel.Active;

			uint uActive	  = (uint) ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
			int nActiveIndex  = (int)uActive;

			ServerStateNode_CameraChannel channel = GetChannelFromIndex(nActiveIndex);
			if (channel != null)
			{
				CommandsMicroscope_ILLEDSingleActiveState CMD_ILLEDSingleActiveState = new CommandsMicroscope_ILLEDSingleActiveState();
				CMD_ILLEDSingleActiveState.nPosition= nChannelNo;
				CMD_ILLEDSingleActiveState.bActiveState= bState;
				CMD_ILLEDSingleActiveState.Do();	
			}
		}

		/// <summary>
		/// Sends the slider's intensity for its LED position, using the same active-channel check
		/// as the active-state handler.
		/// </summary>
		private void SingleILLEDChannel_IntensityValueChanged(object sender, EventArgs e)
		{
			ModuleSingleLEDChannel ModSingleILLEDChannel = (ModuleSingleLEDChannel) sender;
			int nChannelNo = ModSingleILLEDChannel.ChannelNo;
			int nIntensity = ModSingleILLEDChannel.Intensity;

			uint uActive	  = (uint) ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
			int nActiveIndex  = (int)uActive;

			ServerStateNode_CameraChannel channel = GetChannelFromIndex(nActiveIndex);
			if (channel != null)
			{
				CommandsMicroscope_ILLEDSingleIntensity CMD_ILLEDSingleIntensity = new CommandsMicroscope_ILLEDSingleIntensity();
				CMD_ILLEDSingleIntensity.nPosition	= nChannelNo;
				CMD_ILLEDSingleIntensity.nIntensity	= nIntensity;
				CMD_ILLEDSingleIntensity.Do();	
			}
		}

		/// <summary>
		/// Stores the slider's mode and enables or disables the lamp and LED panels from it,
		/// without sending anything to the server here.
		/// </summary>
		private void m_LEDCodedSliderControl_ValueChanged(object sender, EventArgs e)
		{
			m_eCodedLEDSliderMode = m_LEDCodedSliderControl.Mode;
			Invalidate();

			EnableLEDCodedSliderDependentPanels(m_eCodedLEDSliderMode);
		}

		/// <summary>
		/// Enables the/disables the LED Channel GUI panels.
		/// </summary>
		private void EnableLEDCodedSliderDependentPanels(BRABETIX.EMicroscopeILLedLightMode eCodedLEDSliderMode)
		{
			// Unknown values leave the enabled state of both panels unchanged from the previous
			// mode.
			switch (eCodedLEDSliderMode)
			{
                // Undefined, Lamp and Mixed all leave the lamp panel enabled and the LED channels
                // disabled. LED mode reverses this, and Off enables both.
                case BRABETIX.EMicroscopeILLedLightMode.ILLed_Undefined:
					m_LampPanel.Enabled				= true;		
					m_LEDChannelsControlPanel.Enabled	= false;	
					break;

				case BRABETIX.EMicroscopeILLedLightMode.ILLed_Lamp:
					m_LampPanel.Enabled				= true;
					m_LEDChannelsControlPanel.Enabled	= false;
					break;

				case BRABETIX.EMicroscopeILLedLightMode.ILLed_LED:
					m_LampPanel.Enabled				= false;
					m_LEDChannelsControlPanel.Enabled	= true;
					break;

				case BRABETIX.EMicroscopeILLedLightMode.ILLed_Off:
					m_LampPanel.Enabled				= true;
					m_LEDChannelsControlPanel.Enabled	= true;
					break;

				case BRABETIX.EMicroscopeILLedLightMode.ILLed_Mixed:
					m_LampPanel.Enabled				= true;
					m_LEDChannelsControlPanel.Enabled	= false;
					break;

				default:                    
					break;
			}
		}
		#endregion LED Panel

		// ILLED Codes Start
		private void UpdateAllILLEDValues()
		{
			// Reads all three LED lists from the active channel and pushes them to the sliders.
			// The coded slider mode is refreshed even when the active index resolves to no
			// channel.
			bool bIsILLEDSystem = (bool)ServerStateNode_Root.Instance.Microscope.CanDoILLED.Get();

			if (bIsILLEDSystem)
			{
				uint unActiveChnIndex= (uint) ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
				int nCurrChnCount = (int) unActiveChnIndex;

				ServerStateNode_CameraChannel channel = GetChannelFromIndex(nCurrChnCount);

				if (channel != null)
				{
					Array aILLLEDIntensityList = (Array)channel.ILLEDIntensityList.Get();
					Array aILLLEDActiveStateList = (Array) channel.ILLEDActiveStateList.Get();
					Array aILLLEDValidStateList = (Array) channel.ILLEDValidStateList.Get();

					UpdateILLEDIntensities(aILLLEDIntensityList);
					UpdateILLEDActiveStates(aILLLEDActiveStateList);
					UpdateILLEDValidStates(aILLLEDValidStateList);
				}

				UpdateILLEDCodedSliderMode();
			}
		}

		/// <summary>
		/// Values are written only when the list length matches the number of sliders. Example: 5
		/// sliders and 4 values sets all 5 to 0. Values go in through IntensityWithoutEvent.
		/// </summary>
		private void UpdateILLEDIntensities(Array aILLLEDIntensityList)
		{
			bool bIsILLEDSystem = (bool) ServerStateNode_Root.Instance.Microscope.CanDoILLED.Get();

			if(bIsILLEDSystem)
			{
				// GetLength(0) requires the array to have at least one dimension, and the sliders
				// must already have been created.
				if(m_ListOfSingleLEDChannels.Count == aILLLEDIntensityList.GetLength(0))
				{
					for (int nIndex = 0; nIndex < m_ListOfSingleLEDChannels.Count; ++nIndex)
					{
						int nIntensity = (int) aILLLEDIntensityList.GetValue(nIndex);
						
						m_ListOfSingleLEDChannels[nIndex].IntensityWithoutEvent = nIntensity;

					}
				}
				else
				{
					for (int nIndex = 0; nIndex < m_ListOfSingleLEDChannels.Count; ++nIndex)
					{
						m_ListOfSingleLEDChannels[nIndex].IntensityWithoutEvent = 0; // default, no channel available 
					}
				}
			}
		}

		private void UpdateILLEDActiveStates(Array aILLLEDActiveStateList)
		{
			bool bIsILLEDSystem = (bool) ServerStateNode_Root.Instance.Microscope.CanDoILLED.Get();

			if(bIsILLEDSystem)
			{
				// A mismatch in length marks every slider inactive instead of applying a partial
				// list.
				if(m_ListOfSingleLEDChannels.Count == aILLLEDActiveStateList.GetLength(0))
				{
					for (int nIndex = 0; nIndex < m_ListOfSingleLEDChannels.Count; ++nIndex)
					{
						int nActiveState = (int)aILLLEDActiveStateList.GetValue(nIndex);
						
						// Only the value 1 means active; 0 or any other number marks the slider
						// inactive.
						if( nActiveState == 1)
						{
							m_ListOfSingleLEDChannels[nIndex].Active = true;
						}
						else
						{
							m_ListOfSingleLEDChannels[nIndex].Active = false;
						}

					}
				}
				else
				{
					for (int nIndex = 0; nIndex < m_ListOfSingleLEDChannels.Count; ++nIndex)
					{
						m_ListOfSingleLEDChannels[nIndex].Active = false; // default, no channel available 
					}
				}
			}
		}


		/// <summary>
		/// Validity controls each slider's Enabled state: 1 enables it, any other value disables
		/// it, and a length mismatch disables all sliders.
		/// </summary>
		private void UpdateILLEDValidStates(Array aILLLEDValidStateList)
		{
			bool bIsILLEDSystem = (bool) ServerStateNode_Root.Instance.Microscope.CanDoILLED.Get();

			if(bIsILLEDSystem)
			{
				if(m_ListOfSingleLEDChannels.Count == aILLLEDValidStateList.GetLength(0))
				{
					for (int nIndex = 0; nIndex < m_ListOfSingleLEDChannels.Count; ++nIndex)
					{
						int nValidState = (int)aILLLEDValidStateList.GetValue(nIndex);
						
						if( nValidState == 1)
						{
							m_ListOfSingleLEDChannels[nIndex].Enabled = true;
						}
						else
						{
							m_ListOfSingleLEDChannels[nIndex].Enabled = false;
						}

					}
				}
				else
				{
					for (int nIndex = 0; nIndex < m_ListOfSingleLEDChannels.Count; ++nIndex)
					{
						m_ListOfSingleLEDChannels[nIndex].Enabled = false; // default, no channel available 
					}
				}
			}
		}

		/// <summary>
		/// Returns early until CreateLEDControls has built the slider. The chained assignment
		/// writes the server mode into both the slider and m_eCodedLEDSliderMode.
		/// </summary>
		private void UpdateILLEDCodedSliderMode()
		{
            if (m_LEDCodedSliderControl == null)
                return;

			BRABETIX.EMicroscopeILLedLightMode eCodedMode = (BRABETIX.EMicroscopeILLedLightMode)ServerStateNode_Root.Instance.Microscope.ILLEDIllumination.CodedSliderMode.Get();
			m_eCodedLEDSliderMode = m_LEDCodedSliderControl.Mode = eCodedMode;

			// For an active channel that is not ILLED-valid, only the field becomes Undefined
			// while the slider keeps the server mode. The dependent panels then follow Undefined:
			// lamp enabled, LED channels disabled.
			if(!IsILLEDValidChannel())
			{
				m_eCodedLEDSliderMode = BRABETIX.EMicroscopeILLedLightMode.ILLed_Undefined;
				m_LEDCodedSliderControlPanel.Enabled = false;
			}
			else
			{
				m_LEDCodedSliderControlPanel.Enabled = true;
			}


			// Update the dependent panels
			EnableLEDCodedSliderDependentPanels(m_eCodedLEDSliderMode);
			Invalidate();
		}

		/// <summary>
		/// True as soon as one channel is both ILLED-valid and active; false for an empty channel
		/// list.
		/// </summary>
		private bool IsILLEDExperiment()
		{
			foreach (ServerStateNode_CameraChannel channel in ServerStateNode_Root.Instance.Camera.ChannelList)
			{
				bool bIsILLEDChn =  (bool)channel.IsILLEDValid.Get();
				bool bIsActive	= (bool)channel.IsActive.Get();
				
				if (bIsILLEDChn && bIsActive)
					return true;
			}

			return false;
		}

		/// <summary>
		/// False when the active index does not resolve to a channel, so callers treat that case as
		/// non-ILLED.
		/// </summary>
		private bool IsILLEDValidChannel()
		{
			uint unActiveChnIndex= (uint) ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
			int nCurrChnCount = (int) unActiveChnIndex;
 
			ServerStateNode_CameraChannel channel = GetChannelFromIndex(nCurrChnCount);

			return ((channel != null) && ((bool)channel.IsILLEDValid.Get()));	
		}

		#region ContrastMethodExtPanel TIRF
		/// <summary>
		/// Looks up the extension panel stored under the fixed key 206. The panel is enabled and
		/// its inner controls shown only when fast switching is both possible and active.
		/// </summary>
		private void UpdateContrastMethodTIRFExtPanel()
		{
			int nTIRFExtIdx				= 206;
			bool bCanDoTIRFFastSwitch	= (bool) ServerStateNode_Root.Instance.Camera.CanDoFastTIRFIlluminationSwitching.Get();      	
			bool bTIRFFastSwitchActive	= (bool) ServerStateNode_Root.Instance.Camera.IsTIRFFastIlluminationSwitchingActive.Get();


			ContrastMethodExtensionPanel FSPPanel = null;
			if (m_dictCMExtPanels.Count > 0 && m_dictCMExtPanels.TryGetValue(nTIRFExtIdx, out FSPPanel) )
			{
				bool bEnableFastSwitch = bTIRFFastSwitchActive & bCanDoTIRFFastSwitch;             
				FSPPanel.theInternalControlPanel.Enabled = bEnableFastSwitch;
				FSPPanel.ShowInternalControls(bEnableFastSwitch);
			}
		}

		/// <summary>
		/// Refreshes whichever extension panel is currently active
		/// (m_nActiveCMExtPanelContrastMethodID), not the panel under key 206, and only when fast
		/// switching is possible and the active channel exists.
		/// </summary>
		private void UpdateTIRFFastIlluminationSwitchingControls()
        {
			bool bCanDoTIRFFastSwitch	= (bool) ServerStateNode_Root.Instance.Camera.CanDoFastTIRFIlluminationSwitching.Get();  

			if (bCanDoTIRFFastSwitch)
			{        
				uint unActiveChnIndex= (uint) ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
				int nCurrChnCount = (int) unActiveChnIndex;

				ServerStateNode_CameraChannel channel = GetChannelFromIndex(nCurrChnCount);

				ContrastMethodExtensionPanel theContrastExtPanel = null;
				if (channel != null && m_dictCMExtPanels.Count > 0 && m_dictCMExtPanels.TryGetValue(m_nActiveCMExtPanelContrastMethodID, out theContrastExtPanel))
				{
					theContrastExtPanel.UpdateSettings(channel);
				}

			}

        }
		#endregion ContrastMethodExtPanel TIRF

		#region ContrastMethodExtensionPanel
		/// <summary>
		/// ContrastMethodPanels Ext-Button State Change Event Handler
		/// </summary>
		private void m_ContrastMethodPanel_ExtButtonStateChangedEvent(object source, bool bState)
		{
			// show or hide the active extension panel and resize
			if (m_dictCMExtPanels.Count > 0)
			{
				// The bState argument is not used. UpdateContrastMethodExtensionPanel reads
				// ExtButtonOpenState itself.
				UpdateContrastMethodExtensionPanel();
			}
		}

        /// <summary>
        /// Relays update requests from the panel to the Observer.
        /// (simplifies the Observer update routine)
        /// </summary>
        private void theContrastMethodExtensionPanel_ObserverUpdateRequested(object sender, EventArgs e)
		{
			// Lets an extension panel trigger a full observer pass, which in turn calls the update
			// methods above.
			m_Observer.Update();
		}


		/// <summary>
		/// Updates the activeContrastMethodExtension Panel.
		/// </summary>
		private void UpdateContrastMethodExtensionPanel()
		{
			// Shows the extension panel for the active channel's contrasting method while the
			// extension button is open, and hides it when the button is closed.
			// m_nActiveCMExtPanelContrastMethodID records which panel is currently shown.
			ContrastMethodExtensionPanel theOldPanel = null;
			ContrastMethodExtensionPanel theNewPanel = null;

			int nCMID = 0;

			uint unActiveChnIndex= (uint) ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
			int nCurrChnCount = (int) unActiveChnIndex;

			ServerStateNode_CameraChannel channel = GetChannelFromIndex(nCurrChnCount);
			if (channel != null)
			{
				nCMID = (int) channel.ContrastingMethod.Get();
				// A channel with method 0 or below leaves the panels untouched. If the active
				// index resolves to no channel, nCMID stays 0 and the key-0 panel is chosen.
				if (nCMID <= 0)
				{
					return;
				}
			}

			if (m_dictCMExtPanels.Count > 0)
			{
				if (m_ContrastMethodPanel.ExtButtonOpenState)
				{
					// we have to hide the old panel
					if ((m_nActiveCMExtPanelContrastMethodID > -1) && m_dictCMExtPanels.TryGetValue(m_nActiveCMExtPanelContrastMethodID, out theOldPanel) && (m_nActiveCMExtPanelContrastMethodID != nCMID))
					{
						theOldPanel.Visible = false;
					}

					// Example: active ID 3 and new method 5 hide panel 3 and show panel 5. If key
					// 5 is missing, panel 0 is shown and the ID becomes 0. If neither key exists,
					// panel 3 is hidden and the ID keeps its old value.
					if (m_nActiveCMExtPanelContrastMethodID != nCMID)
					{
						if (m_dictCMExtPanels.TryGetValue(nCMID, out theNewPanel))
						{
							theNewPanel.Visible = true;
							m_nActiveCMExtPanelContrastMethodID = nCMID;
						}
						else if (m_dictCMExtPanels.TryGetValue(0, out theNewPanel))
						{
							theNewPanel.Visible = true;
							m_nActiveCMExtPanelContrastMethodID = 0;
						}

						if (theNewPanel != null)
						{
							theNewPanel.UpdateSettings(channel);
						}
						ResizeControls();
						Invalidate();
					}
					else
					{
						// theOldPanel is filled by the TryGetValue in the hide check above. That
						// lookup runs whenever the ID is above -1, even though the hide is skipped
						// when the IDs match.
						if (theOldPanel != null)
						{
							// After the button was closed and reopened with the same method, the
							// panel is still hidden, and this makes it visible again.
							if (!theOldPanel.Visible)
							{
								theOldPanel.Visible = true;
							}
							theOldPanel.UpdateSettings(channel);
							ResizeControls();
						}
					}
				}
				else
				{
					// hide current panel
					if (m_dictCMExtPanels.TryGetValue(m_nActiveCMExtPanelContrastMethodID, out theOldPanel) )
					{
						theOldPanel.Visible = false;
					}
                }
				// Layout and repaint run after both branches; a panel switch therefore resizes and
				// invalidates twice.
				ResizeControls();
				Invalidate();
				Refresh();
			}

		}
		#endregion ContrastMethodExtensionPanel
	}
	// ILLED Codes End

}
