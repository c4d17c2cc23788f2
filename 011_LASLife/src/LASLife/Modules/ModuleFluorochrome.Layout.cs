/*
 * Lays out the fluorescence module's panels from the hardware capabilities reported by the server
 * state tree and from the current monitor and splitter mode. ResizeControls reads the capability
 * flags, which debug constants can override, and sets panel visibility. It then places the panels
 * in one of two branches: a wide layout that builds columns to the right of the channel toolbar,
 * or a compact layout that stacks the panels in one column. Running coordinates carry the edge of
 * each placed panel to the next one, so the order of the blocks decides the layout. Finally the
 * sequencer, overlap and autofocus/IPS controls are placed relative to the result, and
 * ContentChanged is raised so the hosting window can react.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GUISubject;
using GUILogic;

namespace LASLife.Modules
{
public partial class ModuleFluorochrome : System.Windows.Forms.Control
 {
    /// <summary>
    /// Rebuilds the layout from the current server state on every call. A panel that a branch does
    /// not touch keeps its previous size and location, and a few blocks read a panel's position
    /// before this call moves it.
    /// </summary>
    public void ResizeControls()
      {
      // Cached in a field; the LS value selects the narrower specimen panel and the narrower TIRF
      // variant, and hides the IPS file handling control.
      m_eCurrentATLMode = (BRABETIX.EATLUIMode)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Value;
      // Each Get() result is unboxed with a direct cast, so a value that is not a bool throws
      // InvalidCastException and a null value throws NullReferenceException.
      bool bModuleSpinDiskWF = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoSpinDisk.Get();
      bool bModuleTIRFWF = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoTIRF.Get();
      // TIRF is forced off for the ELF product code and for AF6000E without a license, even when
      // the camera reports TIRF capability.
      if (((bool)GUISubjectNode.Instance.IsProductCodeELF.Get())||((bool)GUISubjectNode.Instance.IsAF6000EWithoutLicense.Get()))
            bModuleTIRFWF = false;
      bool bMonochromator = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.CanDoWaveLength.Get();
      bool bASIFilterWheel = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ASIFilterWheel.CanDoASIFilterWheel.Get();
      bool bExictationFilter1 = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.FastExcitationFilterWheel1.CanDoFastFilterWheel.Get();
      bool bExictationFilter2 = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.FastExcitationFilterWheel2.CanDoFastFilterWheel.Get();
      bool bEmissionFilter = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.FastEmissionFilterWheel1.CanDoFastFilterWheel.Get();
      bool bModuleLEDWF = (bool)HWServerConnection.ServerStateNode_Root.Instance.Microscope.CanDoILLED.Get();
      bool bFastTIRFIlluminationSwitching = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoFastTIRFIlluminationSwitching.Get();
            
      // With DEBUGUSEOPTIONS set, the hardware flags are replaced by debug constants so any
      // configuration can be shown; the LED flag is not overridden here.
      if (DEBUGUSEOPTIONS)
            {
            bModuleSpinDiskWF = DEBUGSHOWSPINDISK;
            bModuleTIRFWF = DEBUGSHOWTIRF;
            bMonochromator = DEBUGSHOWMONO;
            bASIFilterWheel = DEBUGSHOWASI;
            // All three filter-wheel flags receive the same debug value.
            bExictationFilter1 = bExictationFilter2 = bEmissionFilter = bExictationFilter1 = DEBUGSHOWFILTERWHEELS;
            }
       
      // Specimen panel width is 180 in LS mode and 200 otherwise. In the wide layout the filter
      // cube panel copies this width.
      if (m_eCurrentATLMode == BRABETIX.EATLUIMode.LS)
            {
            //small version panel size
            m_PanelSpecimen.Size = new Size(180, 37);
            }
      else
            m_PanelSpecimen.Size = new Size(200, 37);
      // The label is 2 pixels narrower than the panel and is centred vertically: with a panel
      // height of 37 and a label height of 20, Y = (37 - 20) / 2 = 8.
      m_LabelSpecimen.Size = new Size(m_PanelSpecimen.Width - 2, 20);
      // Right-aligns the link label at the top edge: X = panel width minus link width.
      m_LinkLabelGISTDye.Location = new Point(m_PanelSpecimen.Width - m_LinkLabelGISTDye.Width, 2);
      m_LabelSpecimen.Location      = new Point(1, (m_PanelSpecimen.Height - m_LabelSpecimen.Height) / 2);
      // The spin disk panel and the filter cube panel are mutually exclusive. They default to the
      // capability flag and are refined below from the active channel.
      m_BackgroundSpinDiskModulePanel.Visible = bModuleSpinDiskWF;
      m_BackGroundFilterCubesPanel.Visible = !bModuleSpinDiskWF;
      //In automation only - if a cube does use spin disk?
      if (bModuleSpinDiskWF)
            {
            // The value is unboxed as uint and converted to int. The count check keeps the list
            // index in range; when it fails, the capability-based visibility from above stays.
            int nChannelIndex = (int)(uint)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
            int nCount = HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.Count;
            if (nCount > nChannelIndex)
                  {
                 HWServerConnection.ServerStateNode_CameraChannel channel = (HWServerConnection.ServerStateNode_CameraChannel)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList[nChannelIndex];
                  // When the active channel uses the SD contrasting method, the spin disk panel
                  // replaces the filter cube panel.
                  bool bUseSD = (bool)channel.IsSDContrastingMethod.Get();
                  m_BackgroundSpinDiskModulePanel.Visible = bUseSD;
                  m_BackGroundFilterCubesPanel.Visible    = !bUseSD;
                  }
            }
      // The TIRF module panel and the TIRF laser panel share one flag here; the compact branch
      // later hides the laser panel again.
      m_BackGroundTIRFModulePanel.Visible = m_BackGroundTIRFLaserPanel.Visible = bModuleTIRFWF;
      m_BackGroundMonochromatorPanel.Visible = bMonochromator;
      m_BackGroundASIFilterPanel.Visible = bASIFilterWheel;
      // The lamp panel and the monochromator are alternatives: the lamp is shown only when no
      // monochromator is reported.
      m_BackgroundLampPanel.Visible = !bMonochromator; 
      m_BackGroundExictationFilter1Panel.Visible = bExictationFilter1;
      m_BackGroundExictationFilter2Panel.Visible = bExictationFilter2;
      m_BackGroundEmissionFilterPanel.Visible = bEmissionFilter;
      // The LED panels start from the debug constant; the wide layout turns the channels and coded
      // slider panels on when the LED capability is present.
      m_BackGroundLEDChannelsPanel.Visible = DEBUGSHOWLED;
      m_BackGroundLEDCodedSliderPanel.Visible = DEBUGSHOWLED;
      m_BackgroundLinkLabelLEDPanel.Visible = DEBUGSHOWLED;
      // Can be hidden again below when the TIRF laser panel is not visible.
      m_BackGroundGISTBackpumpingLaserPanel.Visible = m_bGISTShowExtensions;
   
      // Resets the lamp caption on every call. The compact TIRF case replaces it with the light
      // source text, and without this reset that text would remain after switching layouts.
      m_LinkLabelLamp.Text = ResLibrary.ResObj.Instance.GetString("ID_Module_FluoWF_Lamp");

      //Rearrange the layout for standard devices only - more difficult if monochromator
      if ((!(bool)GUISubjectNode.Instance.IsOneMonitorSolution.Get()) || (PanelSplitterExpanded))
            {   
            //Objective combobox and cueue row
            m_LabelFluoName.Visible = false;
            // Wide layout, taken when there is more than one monitor or the splitter panel is
            // expanded: the fluo name label is hidden and a 270-wide backdrop is drawn beside the
            // channel buttons.
            m_BackGroundFluoNames.Width = 270;
            m_ToolBarChannels.Location = new Point(50, 10);
            // The backdrop spans from button 1 to button nButtons - 2, so the first and last
            // buttons are excluded. With two or fewer buttons it keeps its previous location and
            // height.
            int nButtons = m_ToolBarChannels.Buttons.Count;
            if (nButtons > 2)
                  {
                  Rectangle rcFirst = m_ToolBarChannels.GetRectOfButton(1);
                  Rectangle rcLast = m_ToolBarChannels.GetRectOfButton(nButtons - 2);
                  // Button rectangles are in toolbar client coordinates and are mapped through
                  // screen coordinates into this control's client coordinates.
                  rcFirst = RectangleToClient(m_ToolBarChannels.RectangleToScreen(rcFirst));
                  rcLast  = RectangleToClient(m_ToolBarChannels.RectangleToScreen(rcLast));
                  m_BackGroundFluoNames.Location = new Point(rcFirst.Right - 5, rcFirst.Y - 5);
                  // The height gets a 5-pixel margin above and below: first button top 30 and last
                  // button bottom 130 give Y 25 and height 130 - 30 + 10 = 110.
                  m_BackGroundFluoNames.Size     = new Size(270, rcLast.Bottom - rcFirst.Top + 10);
                  }
            //modules row
            int nLeft = m_BackGroundFluoNames.Right + 50;
            int nTop = m_ToolBarChannels.Top + 20;  
            // nLampStart and nCameraStart are the Y positions where the lamp and camera panels are
            // finally placed. ContrastMethodRight holds a Y value: the lowest bottom edge of the
            // contrast method area.
            int nLampStart = 0;
            int nContrastMethodNameStart = nLeft; //x coord
            int nCameraStart = 0;
            int ContrastMethodRight = 0;

            // All vertical cursors start 20 pixels below the toolbar top.
            nTop = nLampStart = nCameraStart = m_ToolBarChannels.Top + 20;
            //Lamp and camera in the middle
            int OffsetCamearaAndLamp     = 40;
            int OffsetCamearaAndLampHSA  = 0;
            // The LS layout has a smaller image panel, so the module columns start 12 pixels
            // further left.
            if (m_eCurrentATLMode == BRABETIX.EATLUIMode.LS) //small image panel
                  nLeft -= 12;
            // The contrast method panel is placed only when the combo box has items. Otherwise the
            // rows below start directly under the toolbar.
            if (m_ContrastMethodComboBox.Items.Count > 0)
                  {
                  m_BackGroundContrastMethodPanel.Location = new Point(nLeft, nTop);
                  m_BackGroundContrastMethodPanel.Size = new Size(200, 60);
                  m_ContrastMethodComboBox.Size  = new Size(m_ContrastMethodPanel.Width - REASON5, 23);
                  ContrastMethodRight = m_BackGroundContrastMethodPanel.Bottom;//initialize with height of panel
                  // When the extension button is open, the extension panel registered for the
                  // active contrast method ID goes 40 pixels to the right. If no panel is
                  // registered for that ID, nothing changes.
                  if (m_ContrastMethodPanel.ExtButtonOpenState)
                        {
                        ContrastMethodExtensionPanel PanelToArrange = null;
                        if(m_dictCMExtPanels.TryGetValue(m_nActiveCMExtPanelContrastMethodID,out PanelToArrange))
                              {
                              PanelToArrange.Location = new Point(m_BackGroundContrastMethodPanel.Right + 40, nTop);
                              // A taller extension pushes the next row down: panel top 30 with
                              // height 60 ends at 90; an extension 100 high ends at 130, so the
                              // next row starts at 150.
                              if (PanelToArrange.Height > m_BackGroundContrastMethodPanel.Height)
                                    ContrastMethodRight = PanelToArrange.Bottom;
                              }
                        }
                  nTop = nLampStart = nCameraStart = ContrastMethodRight + 20;
                  }
                        
            // Non-LS TIRF: a 140x185 laser panel at the cursor with the 55-high module panel 20
            // below it. nTop returns to the laser panel top so the next column starts on the same
            // row.
            if (bModuleTIRFWF && m_eCurrentATLMode != BRABETIX.EATLUIMode.LS)
                  {
                  m_LinkLabelTIRF.Visible = false;
                  m_LabelTIRF.Visible     = true;
                  m_TIRFLaserSettingPanel.Size = new Size(140, 60);
                  m_TIRFLaserSlider.Location = new Point(90, 25);
                  m_BackGroundTIRFLaserPanel.Location = new Point(nLeft, nTop);
                  m_BackGroundTIRFLaserPanel.Size     = new Size(140, 185);
                  m_ComboBoxTIRFLaser.Size = new Size(m_TIRFLaserSettingPanel.Width - 58, 23);
                  m_TIRFLaserSlider.Size = new Size(42, 150);
                  m_BackGroundTIRFModulePanel.Location = new Point(nLeft, m_BackGroundTIRFLaserPanel.Bottom + 20);
                  m_BackGroundTIRFModulePanel.Size = new Size(140, 55);
                  nContrastMethodNameStart = m_BackGroundTIRFLaserPanel.Right + 10;
                  nTop          = m_BackGroundTIRFLaserPanel.Top;
                  nCameraStart  = nLampStart;
                  nLeft        += 130;
                  }

            // LS TIRF uses a taller, narrower laser column: 130 wide, or 98 when the GIST
            // backpumping column is shown beside it. The cursor moves right by that width plus 10.
            if (bModuleTIRFWF && m_eCurrentATLMode == BRABETIX.EATLUIMode.LS)//small image panel
                  {
                  int iWidthTIRFPanel = 130;
                  if((m_bGISTShowExtensions)&&(m_BackGroundTIRFLaserPanel.Visible))
                        iWidthTIRFPanel = 98;
                  m_LinkLabelTIRF.Visible = false;
                  m_LabelTIRF.Visible = true;
                  m_TIRFLaserSettingPanel.Size = new Size(100, 60);
                  m_TIRFLaserSlider.Location = new Point(50, 60);
                  m_BackGroundTIRFLaserPanel.Location = new Point(nLeft, nTop);
                  m_BackGroundTIRFLaserPanel.Size = new Size(iWidthTIRFPanel, 220);
                  m_ComboBoxTIRFLaser.Size = new Size(m_TIRFLaserSettingPanel.Width - 18, 23);
                  m_TIRFLaserSlider.Size = new Size(42, 150);
                  m_BackGroundTIRFModulePanel.Location = new Point(nLeft, m_BackGroundTIRFLaserPanel.Bottom + 20);
                  m_BackGroundTIRFModulePanel.Size = new Size(iWidthTIRFPanel, 55);
                  nContrastMethodNameStart = m_BackGroundTIRFLaserPanel.Right + 10;
                  nTop = m_BackGroundTIRFLaserPanel.Top;
                  nCameraStart = nLampStart;
                  nLeft += iWidthTIRFPanel + 10;
                  }

            // The GIST backpumping laser column sits 10 pixels right of the TIRF laser panel and
            // is the same 98x220 size as the narrow LS variant. It is shown only together with a
            // visible TIRF laser panel.
            if ((m_bGISTShowExtensions)&&(m_BackGroundTIRFLaserPanel.Visible))
                  {
                  m_GISTBackpumpingLaserSettingPanel.Size = new Size(98, 60);
                  m_GISTBackpumpingLaserSlider.Size = new Size(42, 150);
                  m_GISTBackpumpingLaserSlider.Location = new Point(50, 60);
                  m_GISTBackpumpingCheckBoxEnable.Size = new Size(70, 25);
                  m_BackGroundGISTBackpumpingLaserPanel.Location = new Point(m_BackGroundTIRFLaserPanel.Right + 10, nTop);
                  m_BackGroundGISTBackpumpingLaserPanel.Size = new Size(98, 220);
                  nContrastMethodNameStart = m_BackGroundTIRFLaserPanel.Right + 10;
                  // After this column, the next row starts at the TIRF module panel's top.
                  nTop = m_BackGroundTIRFModulePanel.Top;
                  nCameraStart = nLampStart;
                  nLeft += 98;
                  }
            else
                  m_BackGroundGISTBackpumpingLaserPanel.Visible = false;

            // The LED channels panel takes the next column at the cursor. The coded slider goes 40
            // below it, right-aligned to the lamp panel's current right edge; the lamp panel
            // itself is moved only near the end of this branch.
            if (bModuleLEDWF)
                  {
                  m_BackGroundLEDChannelsPanel.Visible    = bModuleLEDWF;
                  m_BackGroundLEDCodedSliderPanel.Visible = bModuleLEDWF;
                  m_BackGroundLEDChannelsPanel.Location = new Point(nLeft, nTop);
                  nContrastMethodNameStart = m_BackGroundLEDChannelsPanel.Right + 10;
                  nCameraStart =  nTop = m_BackGroundLEDChannelsPanel.Top;
                  m_BackGroundLEDCodedSliderPanel.Location = new Point(m_BackgroundLampPanel.Right - m_BackGroundLEDCodedSliderPanel.Width, m_BackGroundLEDChannelsPanel.Bottom + 40);
                  // The column step is 50 pixels without excitation filters and 30 when filter
                  // columns follow.
                  if (!bExictationFilter1 && !bExictationFilter2)
                        nLeft += m_BackGroundLEDChannelsPanel.Width + 50;
                  else
                        nLeft += m_BackGroundLEDChannelsPanel.Width + 30;
                  }
                  
            // The monochromator sits 20 below the contrast method panel, and the lamp and camera
            // start 50 below the monochromator.
            if (bMonochromator)
                  {
                  m_BackGroundMonochromatorPanel.Location = new Point(nContrastMethodNameStart, m_BackGroundContrastMethodPanel.Bottom + 20);
                  m_BackGroundMonochromatorPanel.Size = new Size(300, m_Monochromator.Height);
                  nCameraStart =  nLampStart = nContrastMethodNameStart = m_BackGroundMonochromatorPanel.Bottom + 50;
                  }
            // nTop now restarts below the camera panel: camera start 110 and camera height 120
            // give 110 + 120 + 60 = 290.
            nTop = nCameraStart + m_BackgroundCameraPanel.Height + 60;

            //offset for turret channels
            if (bExictationFilter1 || bExictationFilter2 || bModuleTIRFWF || bModuleLEDWF)
                  OffsetCamearaAndLamp = 30; //camera und lamp in the middle

            //Exictation filters
            if (bExictationFilter1 || bExictationFilter2)
                  {
                  // Excitation filters: with LED, the row moves 20 up. With TIRF and no
                  // monochromator, non-LS aligns the filter top to the laser bottom with a 40
                  // indent, while LS aligns the filter's bottom to the laser bottom with an 18
                  // indent.
                  int iOffsetFilter = 0;
                  if (bModuleLEDWF)
                        nTop -= 20;
                  if (bModuleTIRFWF && !bMonochromator && m_eCurrentATLMode != BRABETIX.EATLUIMode.LS)
                        {
                        nTop = m_BackGroundTIRFLaserPanel.Bottom;
                        iOffsetFilter = 40;
                        }
                  if (bModuleTIRFWF && !bMonochromator && m_eCurrentATLMode == BRABETIX.EATLUIMode.LS)
                  {
                        nTop = m_BackGroundTIRFLaserPanel.Bottom - m_BackGroundExictationFilter1Panel.Height;
                        iOffsetFilter = 18;
                  }
                  // With LED, filter 2 goes 40 below the LED slider; otherwise it goes 10 below
                  // filter 1. The combo boxes are sized to their control panels minus REASON5.
                  m_BackGroundExictationFilter1Panel.Location = new Point(nLeft + iOffsetFilter, nTop);
                  if (bModuleLEDWF)
                        m_BackGroundExictationFilter2Panel.Location = new Point(nLeft + iOffsetFilter, m_BackGroundLEDCodedSliderPanel.Bottom + 40);
                  else
                        m_BackGroundExictationFilter2Panel.Location = new Point(nLeft + iOffsetFilter, m_BackGroundExictationFilter1Panel.Bottom + 10);
                  m_ComboBox_ExictationFilter1.Size = new Size(m_ControlPanelExictationFilter_1.Width - REASON5, 23);
                  m_ComboBox_ExictationFilter2.Size = new Size(m_ControlPanelExictationFilter_2.Width - REASON5, 23);
                  // The next row starts 30 below the lowest filter shown: filter 2, the LED
                  // slider, or filter 1.
                  if (bExictationFilter2)
                        nTop = m_BackGroundExictationFilter2Panel.Bottom + 30;
                  else if (bExictationFilter1 && !bExictationFilter2)
                        {
                        if (bModuleLEDWF)
                              nTop = m_BackGroundLEDCodedSliderPanel.Bottom + 30;
                        else
                              nTop = m_BackGroundExictationFilter1Panel.Bottom + 30;
                        }
                  }
            else 
                  if (bModuleLEDWF)
                        nTop = m_BackGroundLEDCodedSliderPanel.Bottom + 30;    
           
            //Emission filter/ASI/Sequencer
            int nEmbTop = m_BackgroundCameraPanel.Bottom + 30;
            // The emission or ASI column aligns with filter 1 when excitation filters exist, or
            // with the TIRF module panel. Otherwise it starts 30 below the camera panel's position
            // before it is moved.
            if (bExictationFilter1 || bExictationFilter2)
                  { nEmbTop = m_BackGroundExictationFilter1Panel.Location.Y; nLeft += 40; }
            else if (bModuleTIRFWF )
                  { nEmbTop = m_BackGroundTIRFModulePanel.Top; }
            // Each TIRF variant moves this column right (40 or 18 pixels), adding to the 40-pixel
            // shift made for excitation filters.
            if (bModuleTIRFWF && m_eCurrentATLMode != BRABETIX.EATLUIMode.LS)
                  nLeft += 40;
            if (bModuleTIRFWF && m_eCurrentATLMode == BRABETIX.EATLUIMode.LS)
                nLeft += 18;
            // The emission filter wheel takes priority and hides the ASI panel. Its X is half the
            // filter cube panel's current width plus 5 right of the cursor; that width is only set
            // further below.
            if (bEmissionFilter)
                  {
                    m_BackGroundASIFilterPanel.Visible = false;
                    m_BackGroundEmissionFilterPanel.Size = new Size(140, CalcHeightEmissionFilterPanel());
                    m_BackGroundEmissionFilterPanel.Location = new Point(nLeft + (m_BackGroundFilterCubesPanel.Width / 2) + 5, nEmbTop);
                    nEmbTop = m_BackGroundEmissionFilterPanel.Bottom + 10;
                  }
            else if (bASIFilterWheel)
                  {
                  m_BackGroundASIFilterPanel.Location = new Point(nLeft + (m_BackGroundFilterCubesPanel.Width / 2) + 5, nEmbTop);
                  m_ComboBoxASIFilter.Size = new Size(m_ASIFilterPanel.Width - REASON5, 23);//deserved last control
                  nEmbTop = m_BackGroundASIFilterPanel.Bottom + 10;
                  }
           
           
            // The filter cube row starts below both columns: nTop 400 and nEmbTop 420 give
            // max(400, 450) + 30 = 480.
            nTop =  Math.Max(nTop, nEmbTop + 30) + 30;
   
            //------------ End of upper part ---------------

            //Filter Cubes Panel
            m_BackGroundFilterCubesPanel.Location = new Point(nLeft, nTop); 
         
            //Filter cubes in lower area      
            //Spin disk?
            m_CheckBoxUseSpinDisk.Visible = bModuleSpinDiskWF;
            // Gap between the filter cube panel and the specimen panel: 50 pixels, or 70 with spin
            // disk to leave room for its check box.
            int nOffsetToBufferBox = 50;
            // The spin disk panel occupies the same spot as the filter cube panel, which works
            // because only one of them is visible.
            if (bModuleSpinDiskWF)
                  {
                  m_BackGroundFilterCubesPanel.Size = new Size(m_PanelSpecimen.Width, 60); //Wider than normal mode
                  m_FilterCubesComboBox.Size = new Size(m_FilterCubePanel.Width - REASON5, 23);
                  m_FilterCubesComboBox.Location = new Point(8, 25);
                  m_BackgroundSpinDiskModulePanel.Location = new Point(nLeft, nTop);
                  m_BackgroundSpinDiskModulePanel.Size = new Size(200, 80);
                  m_SpinDiskComboBox.Size = new Size(m_SpinDiskPanel.Width - REASON5, 23);
                  m_CheckBoxUseSpinDisk.Size = new Size(m_SpinDiskPanel.Width - REASON5, 20);
                  m_CheckBoxUseSpinDisk.Location = new Point(8, m_SpinDiskComboBox.Bottom + 3);
                  nOffsetToBufferBox += 20;
                  }
            else
                  {
                  m_BackGroundFilterCubesPanel.Size = new Size(m_PanelSpecimen.Width, 60);
                  m_FilterCubesComboBox.Size = new Size(m_FilterCubePanel.Width - REASON5, 23);//exact width;
                  m_FilterCubesComboBox.Location = new Point(8, 25);
                  }

            //Sample name and ipsbox displayed in fluowf module, large controls
            m_PanelSpecimen.Location = new Point(nLeft, m_BackGroundFilterCubesPanel.Bottom + nOffsetToBufferBox);
            // Lamp and camera are centred on points taken from the specimen panel: left 400,
            // offset 30 and lamp width 100 give X = 400 + 30 - 50 = 380. The camera centre sits 30
            // inside the right edge.
            m_BackgroundLampPanel.Location = new Point(m_PanelSpecimen.Left + OffsetCamearaAndLamp - m_BackgroundLampPanel.Width / 2, nLampStart);
            m_BackgroundCameraPanel.Location = new Point(m_PanelSpecimen.Right - 30 - m_BackgroundCameraPanel.Width / 2, nCameraStart);
            // The IPS control is moved only when the HS autofocus is inactive. It is hidden in LS
            // mode and otherwise placed 20 below the toolbar.
            if (!m_bAutoFocusHSActive)
                  {
                  if (m_eCurrentATLMode == BRABETIX.EATLUIMode.LS)
                        m_IPSFileHandling.Visible = false; //Move not possible
                  else
                        {
                        m_IPSFileHandling.Visible = true;
                        m_IPSFileHandling.Location = new Point(100, m_ToolBarChannels.Bottom + 20);
                        }
                  }
            }
      else
            {
            // Compact single-monitor layout: the IPS control is hidden, and the fluo names
            // backdrop shrinks to width 1 so it only serves as the left anchor for one column at
            // its right edge plus 30.
            if(!m_bAutoFocusHSActive)
                  {
                  m_IPSFileHandling.Location = new Point(10, 30);
                  m_IPSFileHandling.Visible = false;
                  }
            //Objective combobox and cueue row
            m_ToolBarChannels.Location = new Point(5, 40);
            m_BackGroundFluoNames.Location = new Point(m_ToolBarChannels.Right - 5, m_ToolBarChannels.Top + 20); //location und size für label FluoName
            m_BackGroundFluoNames.Width = 1;
            // The fluo name label is shown above the toolbar instead of inside the backdrop.
            m_LabelFluoName.Location  = new Point(m_BackGroundFluoNames.Right + 30, m_ToolBarChannels.Top - m_LabelFluoName.Height - 5);
            m_LabelFluoName.Visible = true;
           
            // In this branch nCameraStart is the running Y cursor for the whole column.
            int nCameraStart =  m_ToolBarChannels.Top + 20;
            if (m_ContrastMethodComboBox.Items.Count > 0)
                  {
                  m_BackGroundContrastMethodPanel.Location = new Point(m_BackGroundFluoNames.Right + 30, nCameraStart);
                  m_BackGroundContrastMethodPanel.Size = new Size(200, 60);
                  m_ContrastMethodComboBox.Size  = new Size(m_ContrastMethodPanel.Width - REASON5, 23);
                  nCameraStart = m_BackGroundContrastMethodPanel.Bottom + 20;
                  }
            // The monochromator is at a fixed offset of 105 below the toolbar top and is 230 wide.
            m_BackGroundMonochromatorPanel.Location = new Point(m_BackGroundFluoNames.Right + 30, m_ToolBarChannels.Top + 105);
            m_BackGroundMonochromatorPanel.Size = new Size(230, m_Monochromator.Height);
            //OnResizeEvent for fluochromemodule: fixed fluomodule inner height + depening mono module height
            int nFluoWinHeight = 520 - m_BackGroundMonochromatorPanel.Height;
            int nTopLampCamera = nCameraStart;
            // With a monochromator, lamp and camera go 20 below it; without one, the panel's
            // height is set to zero.
            if (bMonochromator)
                  {
                  nTopLampCamera =  m_BackGroundMonochromatorPanel.Bottom + 20;
                  }
            else 
                  m_BackGroundMonochromatorPanel.Height = 0;
            nFluoWinHeight += m_BackGroundMonochromatorPanel.Height;
            // Lamp and camera share a row, with the camera 10 pixels right of the lamp; the cursor
            // continues 50 below the camera.
            m_BackgroundLampPanel.Location = new Point(m_BackGroundFluoNames.Right + 30, nTopLampCamera);
            m_BackgroundCameraPanel.Location = new Point(m_BackgroundLampPanel.Right + 10, nTopLampCamera);
            nCameraStart = nTopLampCamera + m_BackgroundCameraPanel.Height + 50;
            // Compact TIRF shows only a 30-high strip under the lamp with a link label. The full
            // laser panel is hidden and the lamp caption changes to the light source text.
            if (bModuleTIRFWF)
                  {
                  m_LinkLabelLamp.Text = ResLibrary.ResObj.Instance.GetString("ID_Module_FluoWF_LightSource");
                  m_BackGroundTIRFLaserPanel.Visible = false;
                  m_LinkLabelTIRF.Visible = true;
                  m_LabelTIRF.Visible = false;
                  m_BackGroundTIRFModulePanel.Location = new Point(m_BackgroundLampPanel.Location.X, m_BackgroundLampPanel.Bottom + 20);
                  m_BackGroundTIRFModulePanel.Size = new Size(m_BackgroundLampPanel.Width, 30);
                  nCameraStart = m_BackGroundTIRFModulePanel.Bottom + 20;
                  }
            //----------- End TIRF module

            if (bModuleLEDWF)
                  {
                  // The LED link panel goes 20 below the lamp at the lamp's width; the cursor is
                  // not advanced for it.
                  m_BackgroundLinkLabelLEDPanel.Visible = true;
                  m_BackgroundLinkLabelLEDPanel.Location = new Point(m_BackgroundLampPanel.Location.X, m_BackgroundLampPanel.Bottom + 20);
                  m_BackgroundLinkLabelLEDPanel.Size = new Size(m_BackgroundLampPanel.Width, 35);
                  }
           
            
            // Each excitation filter panel is reset to 140x60 with its inner control at the
            // origin. The first filter shown starts 80 below the cursor.
            if (bExictationFilter1)
                  {
                  m_BackGroundExictationFilter1Panel.Size = new Size(140, 60);
                  m_BackGroundExictationFilter1Panel.Location = new Point(m_BackgroundLampPanel.Location.X, nCameraStart + 80);
                  m_ControlPanelExictationFilter_1.Location = new Point(0, 0);
                  m_ComboBox_ExictationFilter1.Size = new Size(m_ControlPanelExictationFilter_1.Width - REASON5, 23);
                  nCameraStart = m_BackGroundExictationFilter1Panel.Bottom + 20;  
                  }
            if (bExictationFilter2)
                  {
                  m_BackGroundExictationFilter2Panel.Size = new Size(140, 60);
                  // Filter 2 goes 10 below filter 1 when both exist, or takes filter 1's slot.
                  if(bExictationFilter1)
                        m_BackGroundExictationFilter2Panel.Location = new Point(m_BackGroundExictationFilter1Panel.Location.X, m_BackGroundExictationFilter1Panel.Bottom + 10);
                  else
                        m_BackGroundExictationFilter2Panel.Location = new Point(m_BackgroundLampPanel.Location.X, nCameraStart + 80);
                  m_ControlPanelExictationFilter_2.Location = new Point(0, 0);
                  m_ComboBox_ExictationFilter2.Size = new Size(m_ControlPanelExictationFilter_2.Width - REASON5, 23);
                  nCameraStart = m_BackGroundExictationFilter2Panel.Bottom + 20; 
                  }
            //------------ End Exictation module

            int nEmbTop = m_BackgroundCameraPanel.Bottom + 60;
            // The emission wheel goes under the camera column and hides the ASI panel; the ASI
            // panel goes 10 right of the lamp instead. Both start 60 below the camera.
            if (bEmissionFilter)
                  {
                  m_BackGroundASIFilterPanel.Visible = false;
                  m_BackGroundEmissionFilterPanel.Size = new Size(140, CalcHeightEmissionFilterPanel());
                  m_BackGroundEmissionFilterPanel.Location = new Point(m_BackgroundCameraPanel.Location.X, nEmbTop);
                  nEmbTop = m_BackGroundEmissionFilterPanel.Bottom + 10;
                  }
            else if (bASIFilterWheel)
                  {
                  m_BackGroundASIFilterPanel.Location = new Point(m_BackgroundLampPanel.Right + 10, nEmbTop);
                  m_ComboBoxASIFilter.Size = new Size(m_ASIFilterPanel.Width - REASON5, 23);//deserved last control
                  nEmbTop = m_BackGroundASIFilterPanel.Bottom + 10;
                  }
            // The filter cube row continues below whichever column is lower.
            nCameraStart =  Math.Max(nCameraStart, nEmbTop + 20);
            //-------------End Emission module
            m_BackGroundFilterCubesPanel.Location = new Point(m_BackGroundFluoNames.Right + 30, nCameraStart);

            //Filter cubes in lower area      
            //Spin disk?
            m_CheckBoxUseSpinDisk.Visible = bModuleSpinDiskWF;
            // Same arrangement as in the wide layout, but with a fixed 200 width and a base gap of
            // 40.
            int nOffsetToBufferBox = 40;
            if (bModuleSpinDiskWF)
                  {
                  m_BackGroundFilterCubesPanel.Size = new Size(200, 60);
                  m_FilterCubesComboBox.Size = new Size(m_FilterCubePanel.Width - REASON5, 23);
                  m_FilterCubesComboBox.Location = new Point(8, 25);
                  m_BackgroundSpinDiskModulePanel.Location = new Point(m_BackGroundFluoNames.Right + 30, nCameraStart);
                  m_BackgroundSpinDiskModulePanel.Size = new Size(200, 80);
                  m_SpinDiskComboBox.Size = new Size(m_SpinDiskPanel.Width - REASON5, 23);
                  m_CheckBoxUseSpinDisk.Size = new Size(m_SpinDiskPanel.Width - REASON5, 20);
                  m_CheckBoxUseSpinDisk.Location = new Point(8, m_SpinDiskComboBox.Bottom + 3);
                  nOffsetToBufferBox += 20;
                  }
            else
                  {
                  m_BackGroundFilterCubesPanel.Size = new Size(200, 60);
                  m_FilterCubesComboBox.Size = new Size(m_FilterCubePanel.Width - REASON5, 23);//exact width;
                  m_FilterCubesComboBox.Location = new Point(8, 25);
                  }
            m_PanelSpecimen.Location = new Point(m_BackGroundFluoNames.Right + 30, m_BackGroundFilterCubesPanel.Bottom + nOffsetToBufferBox);
            //--------------- End Filter Cube selection run
            }
      //recalculate the locations of all controls accoring to the module position
      RelocateSequencerInfoControls();
      // Overlap controls are placed from the sequencer icon's position, so they must follow
      // RelocateSequencerInfoControls.
      RelocateOvelapInfoControls();
      RelocateAutoFocusHSAChannelAndIPSControl();
      //Trigger resize event for fluomodulewindow
      EventHandler handler = ContentChanged;
      // The delegate is copied to a local before the null check, so a handler removed between
      // check and call cannot cause a null invocation.
      if (handler != null) handler(this, new EventArgs());
      }

   /// <summary>
   /// Places the sequencer mode icon and label below the module area. In compact mode the width is
   /// fixed at 245; otherwise it spans from the fluo names backdrop to the camera panel, with 75
   /// added for the monochromator.
   /// </summary>
   private void RelocateSequencerInfoControls()
         {
         bool b1Mon = (bool)GUISubjectNode.Instance.IsOneMonitorSolution.Get();
          
        
         int nWidth = m_BackgroundCameraPanel.Right - m_BackGroundFluoNames.Right;
         if (m_BackGroundMonochromatorPanel.Visible)
               nWidth += 75;
         if ((b1Mon)&&(!PanelSplitterExpanded))
               nWidth = 245;
         Rectangle rcSeqPanel = new Rectangle(m_BackGroundFluoNames.Right + 20,
                                              m_ToolBarChannels.Top,
                                              nWidth,
                                              m_PanelSpecimen.Bottom + 10 - m_ToolBarChannels.Top);
        // Only the rectangle's left and bottom are used: specimen bottom 600 gives a rectangle
        // bottom of 610, so the icon sits at Y 620 and X = backdrop right + 30.
        m_PictureBoxSequencerMode.Location  = new Point(rcSeqPanel.Left + 10, rcSeqPanel.Bottom + 10);
        m_PictureBoxSequencerMode.Size = new Size(21, 20);
        m_LabelSequencerMode.Location  = new Point(m_PictureBoxSequencerMode.Right + 8, rcSeqPanel.Bottom + 10);
         }
   /// <summary>
   /// The overlap icon and label form a second row 26 pixels below the sequencer row, using the
   /// same icon size and the same 8-pixel label gap.
   /// </summary>
   private void RelocateOvelapInfoControls()
         {
         m_PictureBoxOverlapMode.Location = new Point(m_PictureBoxSequencerMode.Location.X, m_PictureBoxSequencerMode.Location.Y + 26);
         m_PictureBoxOverlapMode.Size = new Size(21, 20);
         m_LabelOverlapMode.Location = new Point (m_PictureBoxOverlapMode.Right + 8, m_PictureBoxSequencerMode.Location.Y + 26);
         }
   }
}
