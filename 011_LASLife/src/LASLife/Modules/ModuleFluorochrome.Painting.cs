/*
 * Paints the module's background diagram and handles its sizing and setup. OnPaint reads hardware
 * and GUI flags from the singleton state nodes on every repaint. It sizes a rounded gray panel to
 * the widest visible section, then draws separators, a marker for the active channel and the GIST
 * connectors. Last it draws the light path: from the lamp or monochromator through the TIRF and
 * excitation filter panels down to the specimen, the LED branches, and the return line from the
 * specimen up to the camera. GetSizeOfModule measures the visible children, and CreateControls
 * builds, initialises and updates them in that order before it sets the height.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LASLife.Modules
{
    public partial class ModuleFluorochrome : System.Windows.Forms.Control
    {
        /// <summary>
        /// Draws only with the Graphics it is given and child-control geometry, so every position
        /// follows the children's current layout. The rounded panel is filled first, so every line
        /// and arrowhead drawn later lands on top of it.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint (e);
            // Combined with PanelSplitterExpanded further down to decide whether the compact,
            // collapsed layout is used.
            bool bOneMonitorSupported = (bool) GUISubject.GUISubjectNode.Instance.IsOneMonitorSolution.Get();

            bool CanDoTIRF = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoTIRF.Get();
            bool bIsELF = (bool)(GUISubject.GUISubjectNode.Instance.IsProductCodeELF).Get() || (bool)(GUISubject.GUISubjectNode.Instance.IsAF6000EWithoutLicense).Get();
            CanDoTIRF = CanDoTIRF && !bIsELF;

            bool bIsFastFilterWheel1 = (bool)((HWServerConnection.ServerStateNode_FastFilterWheel)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.FastExcitationFilterWheel1).CanDoFastFilterWheel.Get();
            bool bIsFastFilterWheel2 = (bool)((HWServerConnection.ServerStateNode_FastFilterWheel)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.FastExcitationFilterWheel2).CanDoFastFilterWheel.Get();

            bool bPanelCollapsed = false;

            // The LED (ILLED) drawing branches are used only when the microscope reports the
            // capability and IsILLEDValidChannel also returns true; bIsILLED carries that combined
            // result.
            bool bIsILLED = (bool)(HWServerConnection.ServerStateNode_Root.Instance.Microscope.CanDoILLED).Get();
            bool bIsAutoFocusHSSupported = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.IsAutoFocusHSSupported.Get();
            bool bIsILLEDValidChannel = IsILLEDValidChannel();


            bIsILLED = bIsILLED && bIsILLEDValidChannel;
            // Stays 0 unless a contrast-method extension panel is open and found. The separator
            // below then falls back to the contrast method background panel.
            int nHeightContrastMethodPanelOrCMExtPanel = 0;
            ContrastMethodExtensionPanel activeCMExtPanel = null;

            if (DEBUGUSEOPTIONS)
            {
                CanDoTIRF = DEBUGSHOWTIRF;
            }
            
            System.Drawing.Graphics gfx = e.Graphics;

            //Smoothing besorgt die Glättung
            gfx.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            // Width is measured from the right edge of the fluorochrome names panel. The
            // monochromator panel replaces this value when visible, so it can also make the panel
            // narrower, while the extension panel below can only widen it.
            int nPanelWidth = (int) (m_BackgroundCameraPanel.Right - m_BackGroundFluoNames.Right);
            
            //Maße des Monochromaterpanels
            if (m_BackGroundMonochromatorPanel.Visible == true)
            {
                nPanelWidth = (int) (m_BackGroundMonochromatorPanel.Right - m_BackGroundFluoNames.Right);
            }

            if (m_ContrastMethodPanel.ExtButtonOpenState == true)
            {
                activeCMExtPanel = null;
                // TryGetValue sets activeCMExtPanel to null when the ID has no entry, so the width
                // and height are then left as they are.
                if (m_dictCMExtPanels.TryGetValue(m_nActiveCMExtPanelContrastMethodID, out activeCMExtPanel))
                {
                    if (nPanelWidth < (activeCMExtPanel.Right - m_BackGroundFluoNames.Right))
                    {
                        nPanelWidth = (activeCMExtPanel.Right - m_BackGroundFluoNames.Right);
                    }
                    nHeightContrastMethodPanelOrCMExtPanel = activeCMExtPanel.Height;
                }
            }

			// This overrides every width computed above, including the extension panel's.
			// bPanelCollapsed then suppresses the filter/TIRF path and the LED lines further down.
			if (bOneMonitorSupported == true 
                && PanelSplitterExpanded == false)
            {
                nPanelWidth = 245;
                bPanelCollapsed = true;
            }

            // ALTA mode trims 5 px only when the width exceeds 20. Example: the collapsed width
            // 245 becomes 240, while a width of 20 stays 20.
            if (m_eCurrentATLMode == BRABETIX.EATLUIMode.ATLUIMODE_ALTA)
            {
                if (nPanelWidth > 20)
                {
                    nPanelWidth = nPanelWidth - 5;
                }
            }

            //Erstes Panel 
			System.Drawing.Rectangle PanelRect = new Rectangle(m_BackGroundFluoNames.Right + 20, m_ToolBarChannels.Top, nPanelWidth, m_PanelSpecimen.Bottom + 10 - m_ToolBarChannels.Top);
            // The panel starts 20 px right of the names panel, aligns its top with the channel
            // toolbar and reaches 10 px below the specimen panel, with 15x15 corner rounding.
            VelmeTro.Drawing.Draw.FillRoundedRectangle(e.Graphics, VelmeTro.General.LMSColor.DustyGray, PanelRect, new System.Drawing.Size(15, 15));

            // The status display is repositioned during each paint, so it keeps 20 px to the right
            // of the gray panel whenever its width changes. In the collapsed one-monitor layout it
            // is left where it is.
            if (m_bIsFocusStabilizerSupported == true)
            {
                if (m_ModuleAdaptiveFocusControlStatusDisplay != null)
                {
                    if ((bool)GUISubject.GUISubjectNode.Instance.IsOneMonitorSolution.Get() == false || PanelSplitterExpanded == true)
                    {
                        m_ModuleAdaptiveFocusControlStatusDisplay.Location = new System.Drawing.Point(PanelRect.Right + 20, PanelRect.Top);
                        m_ModuleAdaptiveFocusControlStatusDisplay.RefreshAll();
                    }
                }
            }

            // Repeats the lookup because activeCMExtPanel may be null after the width step. The
            // dashed pen is shared, so its dash style is set each time before the connector is
            // drawn from the contrast method panel to the extension panel at the contrast panel's
            // vertical middle.
            if (m_ContrastMethodPanel.ExtButtonOpenState == true)
            {
                activeCMExtPanel = null;
                if (m_dictCMExtPanels.TryGetValue(m_nActiveCMExtPanelContrastMethodID, out activeCMExtPanel))
                {
                    m_penDottedGrayLine.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    int nYPoint = m_BackGroundContrastMethodPanel.Top + m_BackGroundContrastMethodPanel.Height / 2;
                    
                    gfx.DrawLine(m_penDottedGrayLine, m_BackGroundContrastMethodPanel.Right, nYPoint, activeCMExtPanel.Left, nYPoint);
                }
            }

            // The icon is drawn at its natural size in the panel's top-right corner, 4 px below
            // the top, only when AFHS is supported, the image exists and the show flag is set.
            if (bIsAutoFocusHSSupported == true)
            {
                System.Drawing.Rectangle rect;
                if (m_imgAFHS != null)
                {
                    if (m_bShowAFHSIcon == true)
                    {
                        rect = new System.Drawing.Rectangle(PanelRect.Right - m_imgAFHS.Width, PanelRect.Top + 4, m_imgAFHS.Width, m_imgAFHS.Height);
                        gfx.DrawImage(m_imgAFHS, rect);
                    }
                }
            }

            //Erste Trennlinie (nach CF-Box)
            if (m_ContrastMethodComboBox.Items.Count > 0)
			{
                // The separator sits 12 px below whichever is taller, the open extension panel or
                // the contrast method background panel, and is inset 10 px from both panel edges.
                // It is drawn only when the combo box has items.
                System.Drawing.Pen linePen = new System.Drawing.Pen(VelmeTro.General.LMSColor.AgateGray, 2);

                if (nHeightContrastMethodPanelOrCMExtPanel > m_BackGroundContrastMethodPanel.Height && activeCMExtPanel != null)
                {
                    gfx.DrawLine(linePen, PanelRect.X + 10, activeCMExtPanel.Bottom + 12, PanelRect.Right - 10, activeCMExtPanel.Bottom + 12);
                }
                else
                {
                    gfx.DrawLine(linePen, PanelRect.X + 10, m_BackGroundContrastMethodPanel.Bottom + 12, PanelRect.Right - 10, m_BackGroundContrastMethodPanel.Bottom + 12);
                }
			}
            // The value is unboxed as uint and then converted to int. Unboxing a boxed uint
            // straight to int would throw an InvalidCastException.
            int nActiveChannelIndex = (int)(uint)(
                            HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get());
            // An index at or beyond the channel count falls to the else branch, which marks the
            // AFHS channel instead. Example: with 3 channels, index 3 draws the AFHS marker.
            if (nActiveChannelIndex < HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.Count)
            {
                //Additional Channels
                if (m_bGISTShowExtensions == true)
                {
					// In GIST mode a 22 px black stub leaves the right edge of the matching
					// special channel control at its vertical middle, bounded by that list's own
					// count.
					if (nActiveChannelIndex < m_GISTSpecialChannelList.Count)
					{
						SingleWFChannelControl channelControl = m_GISTSpecialChannelList[nActiveChannelIndex];
						gfx.DrawLine(System.Drawing.Pens.Black, channelControl.Right, channelControl.Top + channelControl.Height / 2, channelControl.Right + 22, channelControl.Top + channelControl.Height / 2);
					}
				}
				else if (nActiveChannelIndex < m_ToolBarChannels.Buttons.Count - 2)
				{
					// Toolbar buttons are offset by one from channels, and the Count - 2 bound
					// leaves out the first and last buttons. Example: with 5 buttons, channels 0
					// to 2 map to buttons 1 to 3.
					VelmeTro.SubControls.ToolBarBtn toolBarBtn = m_ToolBarChannels.Buttons[nActiveChannelIndex + 1];
					// The button location is relative to the toolbar, so it is passed through
					// screen coordinates into this control's client coordinates before the 19 px
					// stub is drawn at the button's vertical middle.
					System.Drawing.Point buttonLocation = PointToClient(m_ToolBarChannels.PointToScreen(toolBarBtn.Location));
					gfx.DrawLine(System.Drawing.Pens.Black, m_BackGroundFluoNames.Right, buttonLocation.Y + toolBarBtn.Height / 2, m_BackGroundFluoNames.Right + 19, buttonLocation.Y + toolBarBtn.Height / 2);
				}
			}
			else
			{
	            // The stub for the AFHS channel is drawn only while the AFHS channel reports
	            // itself active. Otherwise no channel marker appears.
	            if ((bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.IsActive.Get() == true)
	            {
		            System.Drawing.Point AFHSPoint = new System.Drawing.Point(m_AFHSChannelControl.Right, m_AFHSChannelControl.Top);
		            gfx.DrawLine(System.Drawing.Pens.Black, m_BackGroundFluoNames.Right, AFHSPoint.Y + m_AFHSChannelControl.Height / 2, m_BackGroundFluoNames.Right + 19, AFHSPoint.Y + m_AFHSChannelControl.Height / 2);
				}
			}

            //Zweite graue Kurve
            System.Drawing.Pen DustyGrayPen = new System.Drawing.Pen(VelmeTro.General.LMSColor.DustyGray);
            // The dashed pen and solid brush are used only for the GIST and file-handling
            // connectors and are disposed before the light path is drawn.
            System.Drawing.Brush DustyGrayBrush = new System.Drawing.SolidBrush(VelmeTro.General.LMSColor.DustyGray);
            DustyGrayPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;

            //Drawing of GIST structure
            if (m_bGISTShowExtensions == true)
            {
                // At least two special channels are needed, because the connector runs from the
                // first control's bottom to the second control's top.
                int nNumberExtensionChannels = m_GISTSpecialChannelList.Count;
                if (nNumberExtensionChannels > 1)
                {
                    SingleWFChannelControl channelControl1 = m_GISTSpecialChannelList[0];
                    SingleWFChannelControl channelControl2 = m_GISTSpecialChannelList[1];
                    // The arrow is built from nPosX, which is 10 px left of the file-handling
                    // centre. The 20 px shaft spans nPosX to nPosX + 20, the 50 px head spans
                    // nPosX - 15 to nPosX + 35, and the tip sits at the centre, 2 px above the
                    // second channel, 18 px below the head's base.
                    if (m_bGISTAutomaticImageAcquisitionIsActive)
                    {
                        int nWidthDreieck = 20;
                        int nPosX = m_IPSFileHandling.Left + m_IPSFileHandling.Width / 2 - 10;
                        System.Drawing.Point[] arPoints = new System.Drawing.Point[]
                        {
                            new Point(nPosX, channelControl1.Bottom),
                            new Point(nPosX, channelControl2.Top - nWidthDreieck),
                            new Point(nPosX - 15, channelControl2.Top - nWidthDreieck),
                            new Point(nPosX + 10, channelControl2.Top - 2),
                            new Point(nPosX + 35, channelControl2.Top - nWidthDreieck),
                            new Point(nPosX + 20, channelControl2.Top - nWidthDreieck),
                            new Point(nPosX + 20, channelControl1.Bottom),
                            new Point(nPosX, channelControl1.Bottom)
                        };
                        gfx.FillPolygon(DustyGrayBrush, arPoints);
                    }
                    else
                    {
                        // Without automatic acquisition, a thin dashed line at the file-handling
                        // centre replaces the filled arrow.
                        gfx.DrawLine(DustyGrayPen, m_IPSFileHandling.Left + m_IPSFileHandling.Width / 2, channelControl1.Bottom, m_IPSFileHandling.Left + m_IPSFileHandling.Width / 2, channelControl2.Top);
                    }
                }
            }

            // The dashed line runs down to the file-handling control's top. It starts from the
            // first special channel in GIST mode, where it needs at least two channels, and from
            // the names panel bottom otherwise.
            if (m_IPSFileHandling.Visible == true)
            {
                if (m_bGISTShowExtensions == true)
                {
                    int nNumberExtensionChannels = m_GISTSpecialChannelList.Count;
                    if (nNumberExtensionChannels > 1)
                    {
                        SingleWFChannelControl channelControl1 = m_GISTSpecialChannelList[0];

                        gfx.DrawLine(DustyGrayPen, m_IPSFileHandling.Left + m_IPSFileHandling.Width / 2, channelControl1.Bottom, m_IPSFileHandling.Left + m_IPSFileHandling.Width / 2, m_IPSFileHandling.Top);
                    }
                }
                else
                {
                    gfx.DrawLine(DustyGrayPen, m_IPSFileHandling.Left + m_IPSFileHandling.Width / 2, m_BackGroundFluoNames.Bottom, m_IPSFileHandling.Left + m_IPSFileHandling.Width / 2, m_IPSFileHandling.Top);
                }
            }


            // Disposing here is safe because the remaining drawing uses only the 2 px pen in
            // m_ColorLine.
            DustyGrayPen.Dispose();
            DustyGrayBrush.Dispose();
            //The rest is drawn without Smoothing
            System.Drawing.Pen pen = new System.Drawing.Pen(m_ColorLine, 2);
            gfx.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;


            // nStart is the light source point, 5 px above the monochromator's bottom or above the
            // lamp's bottom when the monochromator is hidden. nStop and nFilterBottom stay 0 until
            // a branch below sets them.
            int nStart = m_BackGroundMonochromatorPanel.Bottom - 5;
            int nFilterBottom = 0;
            int nStop  = 0;
            int nMiddle = m_BackGroundFluoNames.Right  + 120;
            if (m_BackGroundMonochromatorPanel.Visible == false)
            {
                nStart = m_BackgroundLampPanel.Bottom - 5;
            }

            // The routed path through filters or TIRF is drawn only when at least one of those
            // panels is visible and the layout is not collapsed.
            if ((m_BackGroundExictationFilter1Panel.Visible == true
                || m_BackGroundExictationFilter2Panel.Visible == true
                || m_BackGroundTIRFModulePanel.Visible == true)
                && bPanelCollapsed == false)
            {
                // With the TIRF module visible, its centre column, mid-height and bottom seed
                // nMiddle, nStop and nFilterBottom. The excitation filter branches below may
                // overwrite them.
                if (m_BackGroundTIRFModulePanel.Visible == true)
                {
                    nMiddle = m_BackGroundTIRFModulePanel.Left + m_BackGroundTIRFModulePanel.Width / 2;
                    nStop = m_BackGroundTIRFModulePanel.Top + m_BackGroundTIRFModulePanel.Height / 2;
                    nFilterBottom = m_BackGroundTIRFModulePanel.Bottom;
                    gfx.DrawLine(pen, new System.Drawing.Point(nMiddle, m_BackGroundTIRFLaserPanel.Bottom), new System.Drawing.Point(nMiddle, m_BackGroundTIRFModulePanel.Bottom));

                    // The backpumping laser gets an L-shaped line from its bottom down to the TIRF
                    // module's mid-height, then across to the module's right edge.
                    if (m_BackGroundGISTBackpumpingLaserPanel.Visible == true)
                    {
                        int nMiddleBP = m_BackGroundGISTBackpumpingLaserPanel.Left + m_BackGroundGISTBackpumpingLaserPanel.Width / 2;
                        int nTopBP = m_BackGroundTIRFModulePanel.Top + m_BackGroundTIRFModulePanel.Height / 2;
                        gfx.DrawLine(pen, new Point(nMiddleBP, m_BackGroundGISTBackpumpingLaserPanel.Bottom), new Point(nMiddleBP, nTopBP));
                        gfx.DrawLine(pen, new Point(m_BackGroundTIRFModulePanel.Right, nTopBP), new Point(nMiddleBP, nTopBP));
                    }
                }

                //Top1mitFilter1 or Top2mitFilter2
                if (m_BackGroundExictationFilter1Panel.Visible == true)
                {
                    // Filter 1 takes precedence over filter 2. With the TIRF laser visible, the
                    // line from the laser and the crossover 20 px above the filter cubes use the
                    // current nMiddle, before it is overwritten with the filter's centre, so this
                    // order matters. nStop then keeps its TIRF value, which is still 0 if the TIRF
                    // module is hidden.
                    if (m_BackGroundTIRFLaserPanel.Visible == true)
                    {
                        gfx.DrawLine(pen, new System.Drawing.Point(nMiddle, m_BackGroundTIRFLaserPanel.Bottom), new System.Drawing.Point(nMiddle, m_BackGroundFilterCubesPanel.Top - 20));
                        gfx.DrawLine(pen, new System.Drawing.Point(nMiddle, m_BackGroundFilterCubesPanel.Top - 20), new System.Drawing.Point(m_PanelSpecimen.Left + 30, m_BackGroundFilterCubesPanel.Top - 20));
                    }
                    else
                    {
                        nStop = m_BackGroundExictationFilter1Panel.Top;
                    }
                    
                    nFilterBottom = m_BackGroundExictationFilter1Panel.Bottom;
                    nMiddle = m_BackGroundExictationFilter1Panel.Left + m_BackGroundExictationFilter1Panel.Width / 2;
                }
                else if (m_BackGroundExictationFilter2Panel.Visible == true)
                {
                    // Reached only when filter 1 is hidden, and follows the same steps as filter
                    // 1.
                    if (m_BackGroundTIRFLaserPanel.Visible == true)
                    {
                        gfx.DrawLine(pen, new System.Drawing.Point(nMiddle, m_BackGroundTIRFLaserPanel.Bottom), new System.Drawing.Point(nMiddle, m_BackGroundFilterCubesPanel.Top - 20));
                        gfx.DrawLine(pen, new System.Drawing.Point(nMiddle, m_BackGroundFilterCubesPanel.Top - 20), new System.Drawing.Point(m_PanelSpecimen.Left + 30, m_BackGroundFilterCubesPanel.Top - 20));
                    }
                    else
                    {
                        nStop = m_BackGroundExictationFilter2Panel.Top;
                    }

                    nFilterBottom = m_BackGroundExictationFilter2Panel.Bottom;
                    nMiddle = m_BackGroundExictationFilter2Panel.Left + m_BackGroundExictationFilter2Panel.Width / 2;
                }

                

                // Without LED, one polyline runs from the source down the column at specimen Left
                // + 30 to nStop, across to nMiddle, and down to the filter bottom. Its arrowhead
                // points down 25 px below nStart. Example: nStart 100 puts the tip at 125 with the
                // base at 117.
                if (bIsILLED == false)
                {
                    System.Drawing.Point point1 = new Point(m_PanelSpecimen.Left + 30, nStart);
                    System.Drawing.Point point2 = new Point(m_PanelSpecimen.Left + 30, nStop);
                    System.Drawing.Point point3 = new Point(nMiddle, nStop);
                    System.Drawing.Point point4 = new Point(nMiddle, nFilterBottom);
                    
                    DrawVerticalArrow(gfx, m_ColorLine, new Point(m_PanelSpecimen.Left + 30, nStart + 25), false);
                    System.Drawing.Point[] arPoints = new System.Drawing.Point[] { point1, point2, point3, point4};
                    gfx.DrawLines(pen, arPoints);
                }
                else if (m_eCodedLEDSliderMode != BRABETIX.EMicroscopeILLedLightMode.ILLEDModeCodedSlider)
                {
                    // With LED outside coded-slider mode, only the vertical source segment is
                    // drawn, and only when filter 1 is visible.
                    System.Drawing.Point point1 = new Point(m_PanelSpecimen.Left + 30, nStart);
                    System.Drawing.Point point2 = new Point(m_PanelSpecimen.Left + 30, nStop);
                    if (m_BackGroundExictationFilter1Panel.Visible == true)
                    {
                        System.Drawing.Point[] arPoints = new System.Drawing.Point[] { point1, point2 };
                        gfx.DrawLines(pen, arPoints);
                    }
                }

                // The second half leaves the filter bottom, drops 20 px, crosses to the specimen
                // column and ends 2 px inside the specimen panel. In LED mode it starts at the
                // coded slider's bottom instead. Both get a down arrow 25 px above the specimen.
                if (bIsILLED == false)
                {
                    System.Drawing.Point point3 = new Point(nMiddle, nFilterBottom);
                    System.Drawing.Point point4 = new Point(nMiddle, nFilterBottom + 20);
                    System.Drawing.Point point5 = new Point(m_PanelSpecimen.Left + 30, nFilterBottom + 20);
                    System.Drawing.Point point6 = new Point(m_PanelSpecimen.Left + 30, m_PanelSpecimen.Top + 2);
                    DrawVerticalArrow(gfx, m_ColorLine, new Point(m_PanelSpecimen.Left + 30, m_PanelSpecimen.Top - 25), false);
                    System.Drawing.Point[] arPoints = new System.Drawing.Point[] { point3, point4, point5, point6};
                    gfx.DrawLines(pen, arPoints);
                }
                else
                {
                    System.Drawing.Point point5 = new Point(m_PanelSpecimen.Left + 30, m_BackGroundLEDCodedSliderPanel.Bottom);
                    System.Drawing.Point point6 = new Point(m_PanelSpecimen.Left + 30, m_PanelSpecimen.Top + 2);
                    DrawVerticalArrow(gfx, m_ColorLine, new Point(m_PanelSpecimen.Left + 30, m_PanelSpecimen.Top - 25), false);
                    System.Drawing.Point[] arPoints = new System.Drawing.Point[] { point5, point6 };
                    gfx.DrawLines(pen, arPoints);
                }
            }
            else if (bIsILLED == false || bPanelCollapsed == true)
            {
                // Collapsed layouts come here even when LED is available, and draw a single
                // straight line at specimen Left + 40 with down arrows near both ends.
                nMiddle = m_PanelSpecimen.Left + 40;
                System.Drawing.Point point1 = new Point(nMiddle, nStart);
                System.Drawing.Point point2 = new Point(nMiddle, m_PanelSpecimen.Top);
                gfx.DrawLine(pen, point1, point2);
                DrawVerticalArrow(gfx, m_ColorLine, new Point(nMiddle, nStart + 25), false);
                DrawVerticalArrow(gfx, m_ColorLine, new Point(nMiddle, m_PanelSpecimen.Top - 25), false);
            }
            else
            {
                // nMiddle is set after drawing, so the LED section below aligns its lines with
                // this column at specimen Left + 30.
                System.Drawing.Point point5 = new Point(m_PanelSpecimen.Left + 30, m_BackGroundLEDCodedSliderPanel.Bottom);
                System.Drawing.Point point6 = new Point(m_PanelSpecimen.Left + 30, m_PanelSpecimen.Top + 2);
                DrawVerticalArrow(gfx, m_ColorLine, new Point(m_PanelSpecimen.Left + 30, m_PanelSpecimen.Top - 25), false);
                System.Drawing.Point[] arPoints = new System.Drawing.Point[] { point5, point6 };
                gfx.DrawLines(pen, arPoints);
                nMiddle = m_PanelSpecimen.Left + 30;
            }


            #region Draw LED Lines

            // The LED lines are drawn only when LED is available and the layout is not collapsed.
            // They build on the nMiddle left by the path above.
            int PosYLED = 0;
            int nWidthLED = 0;
            int nHeightLED = 0;
            if (bIsILLED == true && bPanelCollapsed == false)
            {
                switch (m_eCodedLEDSliderMode)
                {
                    // The arrowhead sits halfway between the lamp bottom and the filter 1 top, or
                    // 20 px below the lamp when filter 1 is hidden. Example: lamp bottom 200 and
                    // filter top 260 give nHeightLED 30 and a tip at 230.
                    case BRABETIX.EMicroscopeILLedLightMode.ILLEDModeCodedSliderTC:
                        System.Drawing.Point pointp1 = new Point(nMiddle, m_BackgroundLampPanel.Bottom);
                        System.Drawing.Point pointp2 = new Point(nMiddle, m_BackGroundLEDCodedSliderPanel.Top);
                        gfx.DrawLine(pen, pointp1, pointp2);
                        if (m_BackGroundExictationFilter1Panel.Visible == true)
                        {
                            nHeightLED = (m_BackGroundExictationFilter1Panel.Top - m_BackgroundLampPanel.Bottom) / 2;
                        }
                        else
                        {
                            nHeightLED = 20;
                        }
                        DrawVerticalArrow(gfx, m_ColorLine, new Point(nMiddle, m_BackgroundLampPanel.Bottom + nHeightLED), false);
                        break;
                    // The horizontal feed runs from the LED channels panel's right edge to filter
                    // 1, at its mid-height, or to the lamp, at its mid-height when filter 1 is
                    // hidden, with a right-pointing arrow halfway along.
                    case BRABETIX.EMicroscopeILLedLightMode.ILLEDModeFilterWheel:
                        System.Drawing.Point pointLED1;
                        System.Drawing.Point pointLED2;
                        if (m_BackGroundExictationFilter1Panel.Visible == true)
                        {
                            PosYLED = m_BackGroundExictationFilter1Panel.Top + m_BackGroundExictationFilter1Panel.Height / 2;
                            pointLED1 = new Point(m_BackGroundLEDChannelsPanel.Right, PosYLED);
                            pointLED2 = new Point(m_BackGroundExictationFilter1Panel.Left, PosYLED);
                            nWidthLED = (m_BackGroundExictationFilter1Panel.Left - m_BackGroundLEDChannelsPanel.Right) / 2;
                            DrawHorizontalArrow(gfx, m_ColorLine, new Point(m_BackGroundLEDChannelsPanel.Right + nWidthLED, PosYLED), true);
                            #region
                            nHeightLED = (m_BackGroundExictationFilter1Panel.Top - m_BackgroundLampPanel.Bottom) / 2;
                            DrawVerticalArrow(gfx, m_ColorLine, new Point(nMiddle, m_BackgroundLampPanel.Bottom + nHeightLED), false);
                            #endregion
                        }
                        else
                        {
                            PosYLED = m_BackgroundLampPanel.Top + m_BackgroundLampPanel.Height / 2;
                            pointLED1 = new Point(m_BackGroundLEDChannelsPanel.Right, PosYLED);
                            pointLED2 = new Point(m_BackgroundLampPanel.Left, PosYLED);
                            nWidthLED = (m_BackgroundLampPanel.Left - m_BackGroundLEDChannelsPanel.Right) / 2;
                            DrawHorizontalArrow(gfx, m_ColorLine, new Point(m_BackGroundLEDChannelsPanel.Right + nWidthLED, PosYLED), true);
                        }
                        #region LED lines right
                        gfx.DrawLine(pen, pointLED1, pointLED2);

                        nWidthLED = m_BackGroundLEDCodedSliderPanel.Right - nMiddle;
                        // pointp1 and pointp2 are declared in the TC case, but a switch block
                        // shares one scope, so they are assigned here before use. The x value Left
                        // + (Right - nMiddle) mirrors nMiddle about the slider's centre. Example:
                        // slider 100 to 200 and nMiddle 130 give x = 170.
                        pointp1 = new Point(m_BackGroundLEDCodedSliderPanel.Left + nWidthLED, m_BackGroundLEDChannelsPanel.Bottom);
                        pointp2 = new Point(m_BackGroundLEDCodedSliderPanel.Left + nWidthLED, m_BackGroundLEDCodedSliderPanel.Top);
                        gfx.DrawLine(pen, pointp1, pointp2);
                        // The down arrow sits halfway between the LED channels panel's bottom and
                        // the slider's top.
                        nHeightLED = (m_BackGroundLEDCodedSliderPanel.Top - m_BackGroundLEDChannelsPanel.Bottom) / 2;
                        DrawVerticalArrow(gfx, m_ColorLine, new Point(m_BackGroundLEDCodedSliderPanel.Left + nWidthLED, m_BackGroundLEDChannelsPanel.Bottom + nHeightLED), false);
                        #endregion
                        break;
                    case BRABETIX.EMicroscopeILLedLightMode.ILLEDModeCodedSlider:
                        //nach unten zum CodedLEDSlider
                        nWidthLED = m_BackGroundLEDCodedSliderPanel.Right - nMiddle;
                        // Coded-slider mode draws only this mirrored vertical line from the LED
                        // channels panel to the slider, using the same mirror computation as the
                        // filter-wheel case.
                        pointp1 = new Point(m_BackGroundLEDCodedSliderPanel.Left + nWidthLED, m_BackGroundLEDChannelsPanel.Bottom);
                        pointp2 = new Point(m_BackGroundLEDCodedSliderPanel.Left + nWidthLED, m_BackGroundLEDCodedSliderPanel.Top);
                        gfx.DrawLine(pen, pointp1, pointp2);
                        nHeightLED = (m_BackGroundLEDCodedSliderPanel.Top - m_BackGroundLEDChannelsPanel.Bottom) / 2;
                        DrawVerticalArrow(gfx, m_ColorLine, new Point(m_BackGroundLEDCodedSliderPanel.Left + nWidthLED, m_BackGroundLEDChannelsPanel.Bottom + nHeightLED), false);
                        break;
                    // Any other LED mode draws no LED lines.
                    default:
                        break;
                }
            }

            #endregion

            //one more line
            
            System.Drawing.Point pointt1 = new Point(m_PanelSpecimen.Right - 30, m_BackgroundCameraPanel.Bottom);
            // The camera return line is drawn in every layout, at specimen Right - 30 from the
            // camera panel's bottom to the specimen's top. Its two up arrows have their tips 10 px
            // below the camera and 25 px above the specimen.
            System.Drawing.Point pointt2 = new Point(m_PanelSpecimen.Right - 30, m_PanelSpecimen.Top);
            gfx.DrawLine(pen, pointt1, pointt2);
            DrawVerticalArrow(gfx, m_ColorLine, new Point(m_PanelSpecimen.Right - 30, m_BackgroundCameraPanel.Bottom + 10), true);
            DrawVerticalArrow(gfx, m_ColorLine, new Point(m_PanelSpecimen.Right - 30, m_PanelSpecimen.Top - 25), true);
            
        }

        /// <summary>
        /// The base handler runs first, then ResizeControls lays out the children for the new size.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize (e);
            ResizeControls();            
        }

        #region Module methods

        /// <summary>
        /// Determines the minimum width of the control
        /// </summary>
        /// <returns></returns>
        public System.Drawing.Size GetSizeOfModule()
        {
            // min tracks the leftmost visible child. If no child is visible, it stays
            // int.MaxValue, nothing is shifted and the result is 20x20.
            int min = int.MaxValue;
            // The union starts from an empty rectangle at (0,0), so the client origin is always
            // included. Example: children spanning x 10 to 300 and y 5 to 200 give 300x200,
            // returned as 320x220.
            System.Drawing.Rectangle rect = new Rectangle();
            
            foreach (Control ctrl in Controls)
            {
                if (ctrl.Visible == true)
                {
                    min = Math.Min(min, ctrl.Left);
                    rect = Rectangle.Union(rect, ctrl.Bounds);
                }
            }

            // If a visible child sits left of 0, every child, hidden ones included, is shifted
            // right by that overhang. The returned size is taken from the bounds before this
            // shift.
            int zero = 0;
            if (min < zero)
            {
                foreach (Control ctrl in Controls)
                {
                    ctrl.Location = new Point(ctrl.Location.X + (zero - min), ctrl.Location.Y);
                }
            }

            return new Size(rect.Width + 20, rect.Height + 20);
        }
        /// <summary>
        /// Sets the caption from the resource library and a fixed control name. It registers with
        /// the GUI manager only when m_bRegisterAtGUIManager is set.
        /// </summary>
        protected void InitControl()
 		{
            this.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleFluorochromeWF_Caption"); 
			this.Name = "ModuleFluorochromeWF";
            
            if (m_bRegisterAtGUIManager == true)
            {
                LASLife.GUI.GUIManager.Instance().RegisterGUIElement(this);
            }

        }

        /// <summary>
        /// The order is create every child, build both scan-dependent enablers from the
        /// observed-control collections, then run the Init calls and then the Update calls. The
        /// height is set last from the finished toolbar and monochromator geometry.
        /// </summary>
        protected void CreateControls()
        {
            CreateFluoNameControl();
            CreateSettingsControl();
            CreateComboContrastMethod();
            CreateModuleMonochromator();
            CreateChannelToolBar();
            CreateFilterCubePanel();
            CreateModuleSpinDisk();
            CreateASIFilterPanel();
            CreateSpecimenLabel();
            CreateCameraLabel();
            CreateLampLabel();
            CreateLaserControls();
            CreateExcitationFiltersPanel();
            CreateEmissionFilterPanel();
            CreateSequencerInfoControls();
            CreateOverlapInfoControls();
            CreateAutoFocusHSChannelControls();
            CreateLEDControls();
            CreateGISTSpecialChannelControls();
            CreateAdaptiveFocusControlStatusControl();

            m_arEnabler = new ScanDependentEnabler(m_ScanObservedControls);
            m_arEnabler.Continuous = false;

            m_TIRFLaserScanDependentEnabler = new ScanDependentEnabler(m_ScanObservedLaserControls);
            m_TIRFLaserScanDependentEnabler.Continuous = false;

            InitChannelToolBar();
            InitASIFilterWheel();
            InitComboBoxLaserWaveLength();
            InitAutoFocusHSChannelControls();

            InitUIEmissionFilterWheel_1();
            InitUIExcitationFilterWheel_1();
            InitUIExcitationFilterWheel_2();

            UpdateEmissionFilterWheel_1();
            UpdateExcitationFilterWheel_1();
            UpdateExcitationFilterWheel_2();

            EnableFilterWheelCombobox();

            UpdateTIRFLaserBox();
            UpdateGISTBackpumpingLaserBox();
            UpdateSequencerInfoControls();
            UpdateOverlapInfoControls();
            UpdateSDMethod();
            UpdateAllILLEDValues();
            UpdateAutoFocusHSChannelControls();
            UpdateLEDAutofocus();
            UpdateGISTAutomaticImageAcquistionSettings();
            UpdateGISTenableAutomaticImageAcquisition();
            UpdateGISTCopyPumpSettings();
            UpdateOnlineShadingCorrectionState();

            if (m_BackGroundMonochromatorPanel != null)
            {
                // Example: a monochromator 100 px high and a toolbar bottom at 300 give max(330,
                // 310) = 330. Without a monochromator the floor is 220.
                Height = Math.Max(220 + m_BackGroundMonochromatorPanel.Height + 10, m_ToolBarChannels.Bottom + 10);
            }
            else
            {
                Height = Math.Max(220, m_ToolBarChannels.Bottom + 10);
            }
        }
        #endregion

        #region Light path drawing helpers

        /// <summary>
        /// True while the main frame's splitter shows both panels. On a one-monitor layout the
        /// module then has room for the full light path instead of the compact one.
        /// </summary>
        private bool PanelSplitterExpanded
        {
            get
            {
                // Both sides are compared as int, so only the both-panels splitter state counts as
                // expanded.
                return (int)GUISubject.GUISubjectNode.Instance.SplitterState.Value == (int)GUISubject.GUISubjectNode.SplitterStateType.eBoth;
            }
        }

        /// <summary>
        /// Draws the filled head of a vertical light path arrow whose tip is at the given point:
        /// pointing up when bUp is set (light going to the camera), otherwise pointing down (light
        /// going to the specimen). The head is 12 pixels wide and 8 pixels high.
        /// </summary>
        private void DrawVerticalArrow(System.Drawing.Graphics gfx, System.Drawing.Color color, System.Drawing.Point ptTip, bool bUp)
        {
            // The sign puts the base 8 px below the tip for up and above it for down. Example: tip
            // (50,100) pointing up gives base corners (44,108) and (56,108).
            int nDirection = bUp ? 1 : -1;
            System.Drawing.Point[] arPoints = new System.Drawing.Point[]
            {
                ptTip,
                new Point(ptTip.X - 6, ptTip.Y + nDirection * 8),
                new Point(ptTip.X + 6, ptTip.Y + nDirection * 8)
            };
            // A new brush is created and disposed on every call, so callers pass only the color.
            using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(color))
            {
                gfx.FillPolygon(brush, arPoints);
            }
        }

        /// <summary>
        /// Draws the filled head of a horizontal light path arrow whose tip is at the given point:
        /// pointing right when bRight is set, otherwise pointing left. The head is 8 pixels long
        /// and 12 pixels high.
        /// </summary>
        private void DrawHorizontalArrow(System.Drawing.Graphics gfx, System.Drawing.Color color, System.Drawing.Point ptTip, bool bRight)
        {
            // The sign is inverted relative to the vertical helper, because a right-pointing head
            // needs its base to the tip's left. Example: tip (50,100) pointing right gives corners
            // (42,94) and (42,106).
            int nDirection = bRight ? -1 : 1;
            System.Drawing.Point[] arPoints = new System.Drawing.Point[]
            {
                ptTip,
                new Point(ptTip.X + nDirection * 8, ptTip.Y - 6),
                new Point(ptTip.X + nDirection * 8, ptTip.Y + 6)
            };
            // A new brush is created and disposed on each call, as in the vertical helper.
            using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(color))
            {
                gfx.FillPolygon(brush, arPoints);
            }
        }

        #endregion
    }
}
