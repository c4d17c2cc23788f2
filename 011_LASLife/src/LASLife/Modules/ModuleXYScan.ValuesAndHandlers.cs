/*
 * Keeps an XY-scan control panel in step with the shared server state tree in
 * ServerStateNode_Root.Instance. The update methods read hardware and acquisition values and push
 * them into sliders, text boxes, labels and the window caption. ResizeControls stacks the visible
 * rows top to bottom and derives the panel's extended height. The event handlers go the other way:
 * they write the user's edit into the matching server node, call m_Observer.Update(), and then
 * usually refresh the affected controls. Slider positions map to physical values through the scale
 * fields m_dPhaseFactor, m_dPhaseFLIMFactor and m_dPinholeFactor, each applied both ways.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


using VelmeTro.GUI;

using SoftwarePatterns;
using HWServerConnection;
using GUISubject;
using BRABETIX;
using CommonDataStructures.SISystem;


namespace LASLife.Modules
{
	public partial class ModuleXYScan : LMSControlPanel
	{
        /// <summary>
        /// Copies the current PhaseX value into the slider and text box. The slider holds phase
        /// times m_dPhaseFactor, the inverse of m_TrackBarPhaseX_ValueChanged. With a factor of
        /// 100, a phase of 1.234 gives slider 123 and text "1.23". Any failure is only traced, so
        /// the controls keep their old contents.
        /// </summary>
        protected void UpdatePhaseXControls()
		{
			try
			{
				double phaseValue = (double)ServerStateNode_Root.Instance.Confocal.HWParameter.PhaseX.Get();
                // Convert.ToInt32 on a double rounds to the nearest integer, with ties going to
                // the even value, so 12.5 becomes 12 and 13.5 becomes 14.
                int trackbarValue = Convert.ToInt32(phaseValue * m_dPhaseFactor);
                // The assignment goes through ValueWithoutEvent rather than Value, because the
                // ValueChanged handler for this slider writes PhaseX back to the server.
                m_TrackBarPhaseX.ValueWithoutEvent = trackbarValue;
				m_TextBoxPhaseX.Text = Convert.ToString(System.Math.Round(phaseValue, 2));
			}
			catch (Exception e)
			{
				DebugSystem.Trace(e.ToString());
			}
		}

		/// <summary>
		/// Same as UpdatePhaseXControls, but for the SMD phase. It reads PhaseSMD and scales it by
		/// m_dPhaseFLIMFactor for m_TrackBarPhaseSMD.
		/// </summary>
		protected void UpdatePhaseFLIMControls()
		{
			try
			{
                double phaseValue = (double)ServerStateNode_Root.Instance.Confocal.HWParameter.PhaseSMD.Get();                
                int trackbarValue = Convert.ToInt32(phaseValue * m_dPhaseFLIMFactor);
				m_TrackBarPhaseSMD.ValueWithoutEvent = trackbarValue;
				m_TextBoxPhaseSMD.Text = Convert.ToString(System.Math.Round(phaseValue, 2));
			}
			catch (Exception e)
			{
				DebugSystem.Trace(e.ToString());
			}

		}

		//-------------------------------------------------------------------------------		

		protected void UpdateValues()
		{
			try
			{
				//Set Scan format
				string strScanFormat = "";
				string strScanSpeed = "";				

                // An index of -1 means nothing is selected, and SelectedItem is then null. In that
                // case the string stays empty, so the caption below shows an empty segment.
                if (m_ComboBoxScanFormat.SelectedIndex > -1)
                    strScanFormat = m_ComboBoxScanFormat.SelectedItem.ToString();
                if (m_ComboBoxSpeed.SelectedIndex > -1)
                    strScanSpeed = m_ComboBoxSpeed.SelectedItem.ToString();

                //Set ImageSize 
                double dImageSizeX = 0;
                double dImageSizeY = 0;
                ServerStateNode_AcquireImageSizeInfo imageInfo = ServerStateNode_Root.Instance.Acquire.ImageSizeInfo;
                dImageSizeX = (double)imageInfo.ImageSizeX.Get();
                dImageSizeY = (double)imageInfo.ImageSizeY.Get();

                // One LMSQuantity is reused for all four size strings. BaseUnit and Value are
                // therefore reset before each CreateFullString call, so the unit from one axis
                // does not carry over to the next.
                LMSQuantity quantity = new LMSQuantity();

                quantity.BaseUnit = (string)imageInfo.UnitImageSizeX.Get();
                quantity.Value = dImageSizeX;
                string strImageSizeX = quantity.CreateFullString(dImageSizeX, 2);

                quantity.BaseUnit = (string)imageInfo.UnitImageSizeY.Get();
                quantity.Value = dImageSizeY;
                string strImageSizeY = quantity.CreateFullString(dImageSizeY, 2);

                // Shown as "X * Y", each part formatted with two decimals by CreateFullString.
                m_LabelImageDimValue.Text = strImageSizeX + " * " + strImageSizeY;
                m_LabelImageDimValue.Update();

                //Set ImageSize Pixel
                UInt32 dFormatX = (UInt32)ServerStateNode_Root.Instance.Confocal.ScanningParameter.FormatX.Get();
                UInt32 dFormatY = (UInt32)ServerStateNode_Root.Instance.Confocal.ScanningParameter.FormatY.Get();

                // Pixel size is the image size divided by the number of gaps between pixels, not
                // by the pixel count. For example, an image 100 units wide with FormatX 512 gives
                // 100 / 511 ≈ 0.1957 per pixel.
                double pixelsizeX = dImageSizeX / (dFormatX - 1);
                double pixelsizeY = dImageSizeY / (dFormatY - 1);

                quantity.BaseUnit = (string)imageInfo.UnitImageSizeX.Get();
                quantity.Value = pixelsizeX;
                string strPixelSizeX = quantity.CreateFullString(pixelsizeX, 2);

                quantity.BaseUnit = (string)imageInfo.UnitImageSizeY.Get();
                quantity.Value = pixelsizeY;
                string strPixelSizeY = quantity.CreateFullString(pixelsizeY, 2);

                m_LabelPixelSizeValue.Text = strPixelSizeX + " * " + strPixelSizeY;

                // A Z step size above zero means a stack step is set, and only then is a third
                // dimension appended. Its base unit is fixed to "m" here instead of being read
                // from the server.
                double slicethicknessZ = ServerStateNode_Root.Instance.Acquire.ZStackInfo.StepSize.Value;
                if (slicethicknessZ > 0.0)
                {
                    quantity.BaseUnit = "m";
                    quantity.Value = slicethicknessZ;
                    string strSliceThicknessZ = quantity.CreateFullString(slicethicknessZ, 2);
                    String formattedString = m_LabelPixelSizeValue.Text + " * " + strSliceThicknessZ;
                    // Measures the one-line form against the label's current width. If it does not
                    // fit, the " * Z" part moves onto a new line so it is not clipped.
                    if (StringFitsInControl(formattedString, m_LabelPixelSizeValue))
                        formattedString = m_LabelPixelSizeValue.Text + " * " + strSliceThicknessZ;
                    else
                        formattedString = m_LabelPixelSizeValue.Text + Environment.NewLine + " * " + strSliceThicknessZ;
                    m_LabelPixelSizeValue.Text = formattedString;
                }
                
                m_LabelPixelSizeValue.Update();
			    
                // The caption is built fresh from the resource string each time, followed by
                // format, speed, zoom text and image size. This avoids earlier segments piling up
                // across repeated calls.
                Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleXYScan_Caption");
				Text = Text + "  " + strScanFormat;
				Text = Text + " | " + strScanSpeed;
				Text = Text + " | " + m_TextBoxZoomFactor.Text + " | " + strImageSizeX + " * " + strImageSizeY;
			}
			catch (Exception e)
			{
				DebugSystem.Trace(e.ToString());
			}
		}

        /// <summary>
        /// Measures the text with this control's Graphics but the target control's Font. It reports
        /// a fit only when the measured width is strictly less than the control's width. The
        /// Graphics object is disposed by the using block.
        /// </summary>
        private bool StringFitsInControl(string label, Control control)
        {
            bool bFit = true;
            using (Graphics graphics = this.CreateGraphics())
            {
                SizeF textSize = graphics.MeasureString(label, control.Font);
                bFit = textSize.Width < control.Width;
            }
            return bFit;
        }
        //-------------------------------------------------------------------------------

        private void ResizeControls()
		{
            //autogain
            bool bCanDoAutoGain = (bool)ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoAutoGain.Get();
            // Visibility of the auto-gain button and the pinhole panel is updated on every call,
            // even while animating. The positions below are only recalculated when m_bDoAnimation
            // is false.
            m_ButtonAutoGain.Visible = bCanDoAutoGain;

			m_PanelPinhole.Visible = m_CheckActivatorPinnhole.Checked;

			if ( !m_bDoAnimation )
			{
                //line speed
                m_LabelSpeed.Location = new Point(10, m_ComboBoxScanFormat.Bottom + 2);
                m_ComboBoxSpeed.Location = new System.Drawing.Point(m_LabelSpeed.Right + 5, m_ComboBoxScanFormat.Bottom + 2);
                m_CheckBoxBiDirX.Location = new System.Drawing.Point(m_ComboBoxSpeed.Right + 20, m_ComboBoxSpeed.Top+3);

                // The phase X row exists only in bidirectional scanning, so its three controls
                // follow the checkbox.
                m_LabelPhaseX.Visible = m_TextBoxPhaseX.Visible = m_TrackBarPhaseX.Visible = m_CheckBoxBiDirX.Checked;

				// iPrevious is the running y coordinate where the next row starts. Each block
				// places its controls at iPrevious and then moves it below them.
				int iPrevious = m_ComboBoxSpeed.Bottom + 20;
				if ( m_CheckBoxBiDirX.Checked )
				{
					m_LabelPhaseX.Location = new Point(10, m_ComboBoxSpeed.Bottom+2);
                    m_LabelPhaseX.Size = new Size(62, 30);
                    m_TextBoxPhaseX.Location = new Point(ClientRectangle.Right - 50, m_LabelPhaseX.Top);
                    m_TextBoxPhaseX.Size = new System.Drawing.Size(40, 20);
					m_TrackBarPhaseX.Location = new System.Drawing.Point( m_LabelPhaseX.Right + 5, m_LabelPhaseX.Top );
					m_TrackBarPhaseX.Size = new System.Drawing.Size(160, 32);

                    iPrevious = m_TrackBarPhaseX.Bottom + 20;
				} // if

				// The SMD phase slider needs three things at once: the illumination mode is
				// IM_Timed, the FLIM step is setup or measurement, and the hardware reports
				// CanDoPhaseSMD.
				bool bShowPhaseSMD = false;
				EATLUIMode eIlluMode = (EATLUIMode)(int)ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Get();
				if ( eIlluMode == EATLUIMode.IM_Timed )
				{
					bShowPhaseSMD = true;
				} // if

				// From an FLIM layer?
				bool bFromFLIMLayer = false;
				EFLIM_Step eFLIMStep = (EFLIM_Step)ServerStateNode_Root.Instance.Acquire.FLIM.CurrentFLIMStep.Value;		
				if ( eFLIMStep == EFLIM_Step.eFLIM_StepFLIMSetup || eFLIMStep == EFLIM_Step.eFLIM_StepMeasurement )
				{					
					bFromFLIMLayer = true;
				} // if

				bool bCanDo_SMDPhase = (bool)ServerStateNode_Root.Instance.Confocal.HWParameter.CanDoPhaseSMD.Get();
				bool bShowPhaseSlider = ( bCanDo_SMDPhase && bShowPhaseSMD  && bFromFLIMLayer );

				//STP slider
				m_LabelPhaseSMD.Visible = m_TextBoxPhaseSMD.Visible = m_TrackBarPhaseSMD.Visible = bShowPhaseSlider;
				if ( bShowPhaseSlider )
				{
                    // Recomputes the start of the SMD row with tighter spacing: 10 below the phase
                    // X slider, or 5 below the speed combo. This overrides the +20 gap set above.
                    if (m_CheckBoxBiDirX.Checked)
                        iPrevious = m_TrackBarPhaseX.Bottom + 10;
                    else
                        iPrevious = m_ComboBoxSpeed.Bottom + 5;
                    m_LabelPhaseSMD.Location = new Point(10, iPrevious);
                    m_LabelPhaseSMD.Size = new Size(62, 35);
					m_TextBoxPhaseSMD.Location = new Point( ClientRectangle.Right - 50,  m_LabelPhaseSMD.Top);
					m_TextBoxPhaseSMD.Size = new System.Drawing.Size(40, 20);

                    m_TrackBarPhaseSMD.Location = new Point(m_LabelPhaseSMD.Right + 5, m_LabelPhaseSMD.Top);
					m_TrackBarPhaseSMD.Size = new Size(160, 32);

                    // After the SMD row, iPrevious is measured from the label, which is 35 tall,
                    // not from the 32-tall slider.
                    iPrevious = m_LabelPhaseSMD.Bottom + 20;
				} // if visible

				//Zoom factor slider
                m_LabelZoomFactor.Location = new System.Drawing.Point(10, iPrevious);
                m_LabelZoomFactor.Size = new System.Drawing.Size(62, 20);
                m_TrackBarZoom.Location = new System.Drawing.Point(m_LabelZoomFactor.Right + 5, iPrevious);
				m_TrackBarZoom.Size = new System.Drawing.Size(160, 45);
				m_TextBoxZoomFactor.Size = new System.Drawing.Size(40, 20);
				// The zoom text box is right-aligned with a 10 pixel margin, because its width is
				// set just before its location is computed.
				m_TextBoxZoomFactor.Location = new Point( ClientRectangle.Right - m_TextBoxZoomFactor.Width - 10,  iPrevious);

                //Panel Pinhole Description
				m_PanelPinhole.Size = new System.Drawing.Size(Width-15, m_ButtonAiry.Bottom);
                
				// Pinhole controls use coordinates inside m_PanelPinhole. The slider width is the
				// panel width minus 140, which leaves room for the description, text box and unit
				// label on one line.
				m_PinholeDescription.Location = new Point(0, 5);
				m_PinholeDescription.Size = new System.Drawing.Size(55, 23);
                
				m_TrackBarPinhole.Location = new System.Drawing.Point( m_PinholeDescription.Right+5, 5 );
				m_TrackBarPinhole.Size = new System.Drawing.Size(m_PanelPinhole.Width-140, 32);
				
				m_TextBoxPinhole.Location = new Point( m_TrackBarPinhole.Right+5,  8);
				m_TextBoxPinhole.Size = new System.Drawing.Size(50, 20);
                
                m_LabelPinholeUnit.Location = new System.Drawing.Point(m_TextBoxPinhole.Right, 8);
                m_LabelPinholeUnit.Size = new Size(35, 20);
                    
                //locate Panning/Zoom controls
				m_ToolBarPanning.Location = new System.Drawing.Point( ClientRectangle.Right - m_ToolBarPanning.Width - 10, m_TrackBarZoom.Bottom + 3);
				m_CheckBoxZoomIn.Location = new Point( 10 , m_ToolBarPanning.Top);
                m_CheckBoxZoomIn.Size = new Size(75, 25);
				
				m_LabelImageDimensions.Location = new System.Drawing.Point( 10 , m_CheckBoxZoomIn.Bottom + 7);
				m_LabelImageDimensions.Size = new System.Drawing.Size(60, 20);
				
                m_LabelImageDimValue.Location = new System.Drawing.Point( m_LabelImageDimensions.Right + 5 , m_CheckBoxZoomIn.Bottom + 7);
				m_LabelImageDimValue.Size = new System.Drawing.Size(150, 20);

                m_LabelPixelSize.Location = new System.Drawing.Point(10, m_LabelImageDimensions.Bottom + 2);
                m_LabelPixelSize.Size = new Size(60, 25);

				m_LabelPixelSizeValue.Location = new System.Drawing.Point( m_LabelPixelSize.Right + 5 , m_LabelImageDimensions.Bottom + 2);
				m_LabelPixelSizeValue.Size = new System.Drawing.Size(130, 25);

                m_LinkLabelSectionThickness.Location = new Point(m_LabelPixelSize.Left, m_LabelPixelSize.Bottom + 5);
                m_LinkLabelSectionThickness.Size = new Size(200, 20);
                // From here the rows depend only on the section-thickness link, so everything
                // below follows it down.
                iPrevious = m_LinkLabelSectionThickness.Bottom + 10;

				m_LabelLineAvg.Location = new Point(10, iPrevious);
				m_ComboBoxLineAvg.Location = new Point(m_LabelLineAvg.Right + 5, iPrevious);
                
				m_LabelLineAccu.Location = new Point(m_ComboBoxLineAvg.Right + 5, iPrevious);
                m_ComboBoxLineAccu.Location = new Point(m_LabelLineAccu.Right + 5, iPrevious);

                // Frame averaging and accumulation form a second row under the line row, using the
                // same label/combo pattern.
                iPrevious = m_ComboBoxLineAvg.Bottom + 3;
                m_LabelFrameAvg.Location = new Point( 10 , iPrevious );
                m_ComboBoxFrameAvg.Location = new Point(m_LabelFrameAvg.Right + 5, iPrevious);

                m_LabelFrameAccu.Location = new Point(m_ComboBoxFrameAvg.Right + 5, iPrevious);
                m_ComboBoxFrameAccu.Location = new Point(m_LabelFrameAccu.Right + 5, iPrevious);

                iPrevious = m_ComboBoxFrameAvg.Bottom + 3; 
                // The auto-gain button only takes vertical space when the hardware supports it,
                // matching the visibility set at the top.
                if (bCanDoAutoGain)
                {
                    m_ButtonAutoGain.Location = new System.Drawing.Point( m_ComboBoxFrameAvg.Left , iPrevious);
                    iPrevious = m_ButtonAutoGain.Bottom;
                }

                // The rotation row is added only when the hardware allows a rotation angle. The
                // slider width is computed from the panel width so that the 60-wide up-down box
                // fits at the right.
                bool bCanSetRotation = (bool)ServerStateNode_Root.Instance.Confocal.HWParameter.CanDoRotationAngle.Get();
				if (bCanSetRotation)
				{
                    m_LabelRotation.Location = new Point(10, iPrevious + 10); 
                    m_LabelRotation.Size = new Size(55, 20);

				    m_UpDownRotation.Location = new Point(ClientRectangle.Right - 10 - 60, iPrevious + 10);
                    m_UpDownRotation.Size = new System.Drawing.Size(60,23);

                    m_TrackBarRotation.Location = new Point(m_LabelRotation.Right+5, iPrevious + 10);
				    m_TrackBarRotation.Size = new System.Drawing.Size(Width - m_LabelRotation.Right - 75, 23);
                    iPrevious =  m_TrackBarRotation.Bottom;
				}

                //#MCRing
                if (m_bMotCorrRingApplicable)
                {
                    // The motor-correction row starts 30 below iPrevious, because its min and max
                    // labels sit 20 pixels above the slider. The Set and GoTo buttons plus the
                    // saved-position label form a line under the slider.
                    m_LabelMotCorrRing.Location = new Point(10, iPrevious + 30);
                    m_LabelMotCorrRing.Size = new Size(60, 23);
                    m_NumUpDownMotCorrRing.Location = new Point(ClientRectangle.Right - 10 - 60, iPrevious + 30);
                    m_NumUpDownMotCorrRing.Size = new Size(60, 23);
                    m_TrackBarMotCorrRing.Location = new Point(m_LabelMotCorrRing.Right + 3, iPrevious + 30);
                    m_TrackBarMotCorrRing.Size = new Size(Width - m_LabelMotCorrRing.Right - 75, 23);

                    m_LabelMotCorrMin.Location = new Point(m_TrackBarMotCorrRing.Left, m_TrackBarMotCorrRing.Top - 20);
                    m_LabelMotCorrMin.Size = new Size(40, 20);
                    m_LabelMotCorrMax.Location = new Point(m_TrackBarMotCorrRing.Right - 40, m_TrackBarMotCorrRing.Top - 20);
                    m_LabelMotCorrMax.Size = new Size(40, 20);

                    m_ButtonMotCorrSet.Location = new Point(m_TrackBarMotCorrRing.Left + 8, m_TrackBarMotCorrRing.Bottom + 5);
                    m_ButtonMotCorrSet.Size = new Size(60, 23);
                    m_ButtonMotCorrGoTo.Location = new Point(m_ButtonMotCorrSet.Right + 6, m_TrackBarMotCorrRing.Bottom + 5);
                    m_ButtonMotCorrGoTo.Size = new Size(60, 23);
                    m_LabelMotCorrSavedPos.Location = new Point(ClientRectangle.Right - 10 - 55, m_TrackBarMotCorrRing.Bottom + 5);
                    m_LabelMotCorrSavedPos.Size = new Size(40, 23);
                    iPrevious = m_ButtonMotCorrSet.Bottom;
                }

				// The pinhole panel is placed last. When it is unchecked it keeps its old location
				// but is hidden, and it adds no height.
				if ( m_CheckActivatorPinnhole.Checked )
				{
					m_PanelPinhole.Location = new System.Drawing.Point(10, iPrevious  + 11);
					iPrevious = m_PanelPinhole.Bottom;
				} // if checked

				// The required height is the bottom of the last row plus 10. When the panel is
				// extended, it resizes at once and raises a size-changed event. Otherwise only
				// ExtendedHeight is stored, for use when the panel is next expanded.
				if ( ExtendedHeight != iPrevious + 10 )
				{
					if ( PanelState == ControlPanelState.Extended )
					{
						Height = iPrevious + 10;
						SendSizeChangedEvent();
					}
					else
						ExtendedHeight = iPrevious + 10;
				} // if change needed
			}
		}


		//-------------------------------------------------------------------------------

		public bool DrawSeparatorLines
		{
			get { return m_bDrawSeparatorLines; }
			// Invalidate marks the panel for repainting, and Update forces that repaint right
			// away, so the new separator setting shows without waiting for the message loop.
			set
			{
				m_bDrawSeparatorLines = value;
				Invalidate();
				Update();
			}
		}

		//-------------------------------------------------------------------------------

		private void m_CheckBoxZoomIn_CheckedChanged(object sender, System.EventArgs e)
		{
			// Writes the checkbox state to EnableZoomIn, then notifies the observer so dependent
			// views pick up the change.
			ServerStateNode_Root.Instance.Confocal.ZoomIn.EnableZoomIn.Set(m_CheckBoxZoomIn.Checked);
			m_Observer.Update();
		}

		//-------------------------------------------------------------------------------

		private void m_CheckBoxBiDirX_CheckedChanged(object sender, System.EventArgs e)
		{
			// Maps the checkbox to a scan direction and stores it as an int. ResizeControls must
			// follow, because the phase X row appears only for bidirectional scanning.
			try
			{
				EScanDirection	direction;
				if ( m_CheckBoxBiDirX.Checked )
				{
					direction = EScanDirection.eBidirectional;
				}
				else
				{
					direction = EScanDirection.eUnidirectional;
				}
				
				ServerStateNode_Root.Instance.Confocal.ScanningParameter.ScanDirectionX.Set((int)direction);				
				m_Observer.Update();
				ResizeControls();
			}
			catch (Exception exc)
			{
				DebugSystem.Trace(exc.ToString());
			}

		}

		//-------------------------------------------------------------------------------

		private void m_TrackBarPhaseX_ValueChanged(object sender, EventArgs e)
		{
			try
			{
				// Reverses the scaling in UpdatePhaseXControls. For example, slider 123 with
				// m_dPhaseFactor 100 sets PhaseX to 1.23, and the text box is updated at once.
				double phaseValue = (double)m_TrackBarPhaseX.Value / m_dPhaseFactor;
                ServerStateNode_Root.Instance.Confocal.HWParameter.PhaseX.Set(phaseValue);
                m_TextBoxPhaseX.Text = Convert.ToString(System.Math.Round(phaseValue, 2));
                m_TextBoxPhaseX.Update();
				m_Observer.Update();
			}
			catch (Exception exc)
			{
				DebugSystem.Trace(exc.ToString());
				System.Console.WriteLine("Exception :" + exc.Message);
				RALVONOMessageBox.Show("Sorry, this is not a valid number.");
			}
		}

		private void m_TextBoxPhaseX_TextSubmitted(object sender, System.EventArgs e)
		{
			try
			{
				double phaseValue = Convert.ToDouble(m_TextBoxPhaseX.Text);
                double minVal = (double)ServerStateNode_Root.Instance.Confocal.HWParameter.PhaseXMin.Get();
                double maxVal = (double)ServerStateNode_Root.Instance.Confocal.HWParameter.PhaseXMax.Get();
				// Clamps to [PhaseXMin, PhaseXMax], applying the maximum first and the minimum
				// last. With a range of -5 to 5, an entry of 7 becomes 5 and -9 becomes -5.
				phaseValue = System.Math.Min( maxVal, phaseValue );
				phaseValue = System.Math.Max( minVal, phaseValue );   
                ServerStateNode_Root.Instance.Confocal.HWParameter.PhaseX.Set(phaseValue);
                m_Observer.Update();
				// Re-reads PhaseX so the slider and text show the stored, clamped value rather
				// than what was typed.
				UpdatePhaseXControls();
			}
			catch (Exception exc)
			{
				DebugSystem.Trace(exc.ToString());
				Console.WriteLine("Exception: " + exc.Message);
				m_TextBoxPhaseX.ShowValidationMessage("Sorry, this is not a valid number.");
			}
		}
		//-------------------------------------------------------------------------------
		private void m_CheckActivatorPinnhole_CheckedChanged(object sender, System.EventArgs e)
		{
			ResizeControls();			
		}

        private void m_ComboBoxPinholeUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selected item must be a ComboItem, whose ID is sent to PinholeUnit as an int.
            // UpdatePinholeControls then redraws in the new unit.
            ComboItem cItem = (ComboItem)m_ComboBoxPinholeUnit.SelectedItem;
           
            //set Pinholeunit
            ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeUnit.Set((int)cItem.ID);
            
            m_Observer.Update(); 
            UpdatePinholeControls();
        }

        
		//-------------------------------------------------------------------------------
		private void m_TrackBarPinhole_ValueChanged(object sender, EventArgs e)
		{
			try
			{
                //start from TrackBar and Adjust HW
                double pinholeValue = (double)m_TrackBarPinhole.Value / m_dPinholeFactor;
                // The slider always drives Pinhole through m_dPinholeFactor, whichever unit the
                // combo shows.
                ServerStateNode_Root.Instance.Confocal.HWParameter.Pinhole.Set(pinholeValue);
				m_Observer.Update();
				UpdatePinholeControls();
			}
			catch (Exception exc)
			{
				DebugSystem.Trace(exc.ToString());
				System.Console.WriteLine("Exception :" + exc.Message);
                RALVONOMessageBox.Show("Sorry, this is not a valid number.");
			}
		}

        private void m_TextBoxPinhole_TextSubmitted(object sender, System.EventArgs e)
		{
			try
			{
				// How the typed value is read depends on the selected unit. An AU value is clamped
				// and written to PinholeAU. A meter value is first multiplied by
				// m_dPinholeMeterFactor, then clamped to PinholeMin/PinholeMax and written to
				// Pinhole.
				double pinholeValue = Convert.ToDouble(m_TextBoxPinhole.Text);

                //if pinholeunit is in AU ... 
                ComboItem cItem = (ComboItem)m_ComboBoxPinholeUnit.SelectedItem;
                // The two unit checks are separate ifs. If the unit is neither eAU nor eMeter,
                // nothing is written, but the controls are still refreshed. A null selection
                // throws and ends in the validation message.
                if ((EPinholeUnit)cItem.ID == EPinholeUnit.eAU)
				{
                    double minVal = (double)ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeAUMin.Get();
                    double maxVal = (double)ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeAUMax.Get();
					pinholeValue = System.Math.Min( maxVal, pinholeValue );
					pinholeValue = System.Math.Max( minVal, pinholeValue ); 
					ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeAU.Set(pinholeValue);
					m_Observer.Update();
				}
				//...else it is in METERS
                if ((EPinholeUnit)cItem.ID == EPinholeUnit.eMeter)
                {
                    pinholeValue *= m_dPinholeMeterFactor;
                    double minVal = (double)ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeMin.Get();
                    double maxVal = (double)ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeMax.Get();
                    pinholeValue = System.Math.Min(maxVal, pinholeValue);
                    pinholeValue = System.Math.Max(minVal, pinholeValue);
                    ServerStateNode_Root.Instance.Confocal.HWParameter.Pinhole.Set(pinholeValue);
                    m_Observer.Update();
                }
                
				// Refreshes the pinhole slider and text from the server after the write, so a
				// clamped value replaces the typed one.
				UpdatePinholeControls();
			}
			catch (Exception exc)
			{
				DebugSystem.Trace(exc.ToString());
				Console.WriteLine("Exception: " + exc.Message);
				m_TextBoxPinhole.ShowValidationMessage("Sorry, this is not a valid number.");
			}
		}
		//-------------------------------------------------------------------------------
		private void m_ButtonAiry_Click(object sender, System.EventArgs e)
		{
			// Sets the pinhole to exactly one Airy unit. Only the observer is notified here; the
			// pinhole controls are not refreshed directly.
			double pinholeAU= 1.0;
			ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeAU.Set(pinholeAU);
			m_Observer.Update();
		}

        private void m_ButtonAutoGain_Click(object sender, EventArgs e)
        {
            Command_StartAutoGain command = new Command_StartAutoGain();
            // The auto-gain command targets the element currently selected in the experiment tree,
            // using the ID from ExpTreeSubjectNode.
            command.CurrentDCObjectID = (int)ExpTreeSubjectNode.Instance.SelectedElementID.Get();
            
            command.Do();
        }
	}
}
