/*
 * Refreshes the camera control panel from the hardware server state tree. Each Update method reads
 * values from ServerStateNode_Root.Instance.Camera, or from the active camera channel where a
 * value is per channel, and writes them into trackbars, text boxes, buttons and labels.
 * ResizeControls stacks the visible rows top to bottom with a running y coordinate, showing or
 * hiding rows by camera capability. It then sets the panel Height and raises a size-changed event.
 * UpdateMiniToolBar and HideHistogram change which controls exist and then call ResizeControls,
 * and UpdateValues builds the title caption and pushes the summary strings to the config subject
 * and observer.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using System.Diagnostics;

using BRABETIX;

using ResLibrary;


using SoftwarePatterns;

using CommonDataStructures;
using CommonDataStructures.SISystem;

using HWServerConnection;


using VelmeTro;
using VelmeTro.GUI;
using VelmeTro.SubControls;

using GUISubject;

using MacroInterface;

using TaldeVel;


using ImageProcessing;


namespace LASLife.Modules
{
	/// <summary>
	/// This class is an example for LMSControlPanel and can replace the
	/// standard LMSControlPanel in the LMS-Software.
	/// NOTE: Not every modue is usable within the LMS!
	/// </summary>
	public partial class ModuleImageWF : VelmeTro.GUI.LMSControlPanel
	{
		/// <summary>
		/// The auto-exposure flag drives both the toggle button and which slider row is shown. In
		/// auto mode the brightness row replaces the exposure row, and since ResizeControls puts
		/// both rows at the same position, only one of them is visible.
		/// </summary>
		protected void UpdateAutoExposureControls() 
		{
			System.Boolean bAutoExposure = (System.Boolean)HWServerConnection.ServerStateNode_Root.Instance.Camera.IsAutoExposure.Get();
			// GetButton returns null when no toolbar button is tagged "AutoExposure", and then the
			// check state is simply not set.
			VelmeTro.SubControls.ToolBarBtn oButton = GetButton("AutoExposure");
			if (oButton != null) 
			{
				oButton.CheckState = bAutoExposure;
			}
			// if a tool is active don't switch on this mode
			System.Boolean bCanDoAutoExposure = (bool) HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoAutoExposure.Get();
			// Enabling is applied by position to the first toolbar button, not by tag; the RFC
			// button inserted at index 3 by UpdateMiniToolBar does not shift it.
			m_ToolBar.Buttons[0].Enabled = bCanDoAutoExposure;
			// Display the correct slider
			this.m_LabelExposure.Visible = !bAutoExposure;
			this.m_TrackBarExposure.Visible = !bAutoExposure;
			this.m_TextBoxExposure.Visible = !bAutoExposure;
			this.m_LabelExposureTimeUnit.Visible = !bAutoExposure;
			this.m_LabelBrightness.Visible = bAutoExposure;
			this.m_TrackBarBrightness.Visible = bAutoExposure;
			this.m_TextBoxBrightness.Visible = bAutoExposure;
		}

		/// <summary>
		/// Gain is per channel: the active channel index is resolved through GetChannelFromIndex,
		/// and a null channel leaves all gain controls unchanged. The float gain is multiplied by
		/// m_fGainFactor for the trackbar, e.g. gain 2.5 with a factor of 10 gives 25.
		/// </summary>
		protected void UpdateGainControls() 
		{
			// The boxed index is unboxed as uint first, because a boxed value can only be unboxed
			// to its exact type, and then converted to int.
			int iIndex = (int)(uint)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();			
			ServerStateNode_CameraChannel aChannel = GetChannelFromIndex(iIndex);
			if (aChannel != null) 
			{
				System.Single fGain = (System.Single) aChannel.GainValue.Get();
				// Convert.ToInt32 rounds to the nearest integer with halves going to even, e.g.
				// 12.5 becomes 12 and 13.5 becomes 14, whereas a cast would truncate.
				int iGain = System.Convert.ToInt32(fGain * m_fGainFactor);
				// Update the trackbar without position
				if (m_GainSlider) 
				{
					m_TrackBarGain.ValueWithoutEvent = iGain;
					// With integer gain the text box shows the gain truncated toward zero, e.g.
					// 3.7 shows "3", while the trackbar still gets the rounded scaled value.
					if (m_bTypeGainInt)
						this.m_TextBoxGain.Text = System.Convert.ToString((int)(fGain));
					else
						m_TextBoxGain.Text = System.Convert.ToString(fGain);

					m_TextBoxGain.Update();
				}
				else 
				{
					// Combobox mode: FindString returns the first item whose text begins with the
					// gain's text, ignoring case, or -1 when none does, in which case the previous
					// selection stays.
					int iIndexOfGain = m_ComboBoxGain.FindString(fGain.ToString());
					if (iIndexOfGain != -1) 
					{
						m_ComboBoxGain.SelectedIndex = iIndexOfGain;
					}
				}
			}
		}

		
		/// <summary>
		/// EM gain is read from the active channel like gain, but without a scaling factor, so the
		/// trackbar and text box show the same integer; a null channel leaves them unchanged.
		/// </summary>
		protected void UpdateEMGainControls() 
		{
			int iIndex = (int)(uint)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();			
			ServerStateNode_CameraChannel aChannel = GetChannelFromIndex(iIndex);
			if (aChannel != null) 
			{
				System.Int32 lEMGain = (System.Int32)(uint) aChannel.EMGainValue.Get();
				m_TrackBarEMGain.ValueWithoutEvent = lEMGain;
				m_TextBoxEMGain.Text = System.Convert.ToString(lEMGain);
			}
		}
		
		/// <summary>
		/// The intensity node is unboxed straight to Int32, so it must hold a boxed int; the
		/// trackbar and text box get the same number.
		/// </summary>
		protected void UpdateIntensityControls() 
		{
			int iIndex = (int)(uint)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();			
			ServerStateNode_CameraChannel aChannel = GetChannelFromIndex(iIndex);
			if (aChannel != null) 
			{
				System.Int32 lValue = (System.Int32) aChannel.Intensity.Get();
				m_TrackBarIntensity.ValueWithoutEvent = lValue;
				this.m_TextBoxIntensity.Text = lValue.ToString();
			}
		}

		/// <summary>
		/// When same-zoom-for-all-channels is active the shared SameZoom value is shown, otherwise
		/// the active channel's MicMotorZoom. If that channel is null, dZoom stays 0.0 and the
		/// trackbar is set to 0. The trackbar works in thousandths: zoom 1.25 becomes 1250, and the
		/// cast truncates, so 1.2345 becomes 1234.
		/// </summary>
		protected void UpdateZoomControls() 
		{
			try
			{
				double dZoom = 0.0;
				// additionally check for same zoom. If this is active, we always show the zoom-settings
				// of the first live-channel!				
				bool isSameZoomActive = HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.IsSameZoomForAllChannelsActive.Value;
				if( isSameZoomActive == false)
				{
					int iIndex = (int)(uint)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();			
					ServerStateNode_CameraChannel aChannel = GetChannelFromIndex(iIndex);
					if (aChannel != null) 
					{
						dZoom = (double) aChannel.MicMotorZoom.Get();
					}
				} // End if not same zoom
				else
				{
					dZoom = HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.SameZoom.Value;
				} // End if same zoom
				int iZoom = (int)(dZoom*1000);
				m_TrackbarZoom.ValueWithoutEvent = iZoom;
				this.m_TextBoxZoom.Text = dZoom.ToString();
				m_TextBoxZoom.Update();
			}
			catch(Exception oException)
			{
				// Any exception while reading or displaying zoom is written to a DebugTracer and
				// traced instead of being rethrown, so the zoom controls keep whatever values they
				// already had.
				DebugTracer oTracer = new DebugTracer();
				oTracer.Write(oException);
				oTracer.Trace();
			}
		}

		/// <summary>
		/// Each light-mode button except eIL_FIM is enabled only when both CanDoFluoModeExtended
		/// and CanDoFluoMode are true, and the whole toolbar is enabled only when CanDoFluoMode is
		/// true. Each button's Tag is cast to EMicroscopeLightModes, so every button in this
		/// toolbar must carry such a value.
		/// </summary>
		protected void UpdateStateOfExtendedIntensity()
		{
			bool CanDoFluoMode = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.CanDoFluoMode.Get();
			bool CanDoFluoModeExtended = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.CanDoFluoModeExtended.Get();

			foreach(VelmeTro.SubControls.ToolBarBtn oButton in m_ToolBarIntensity.Buttons) 
			{
				if ((int)(BRABETIX.EMicroscopeLightModes)oButton.Tag != (int)BRABETIX.EMicroscopeLightModes.eIL_FIM)
					oButton.Enabled = (CanDoFluoModeExtended ? CanDoFluoMode : false);			
			}			
			m_ToolBarIntensity.Enabled = CanDoFluoMode;
		}

		/// <summary>
		/// Colour saturation is scaled by m_fColorFactor and rounded like gain; unlike gain, the
		/// text box shows the scaled integer rather than the raw float.
		/// </summary>
		protected void UpdateColorControls() 
		{
			float fColor = (float)HWServerConnection.ServerStateNode_Root.Instance.Camera.ColorSatValue.Get();
			// Relation color trackbar to color
			int iColor = System.Convert.ToInt32(fColor * m_fColorFactor);
			// Update the trackbar without position
			m_TrackBarColor.ValueWithoutEvent = iColor;
			m_TextBoxColor.Text = System.Convert.ToString(iColor);
		}


		/// <summary>
		/// The multiple trackbar holds the black level in Value1, the scaled gamma in Value2 and
		/// the white level in Value3. The black and white labels show their value as a percentage
		/// of the outer range width; the 100.0 literal makes the division floating point. For
		/// example, black 51 with an outer range of 0 to 255 gives 100*51/255 = 20.0 %.
		/// </summary>
		protected void UpdateGammaControls() 
		{
			float fGamma = (float)HWServerConnection.ServerStateNode_Root.Instance.Camera.Gamma.Get();
			int iGamma = System.Convert.ToInt32(fGamma * m_fGammaFactor);
		
			this.m_MultipleTrackBarGamma.Value2 = iGamma;
			this.m_LabelGamma.Text = System.Convert.ToString(fGamma);

			m_MultipleTrackBarGamma.Value1 = (int)(uint)HWServerConnection.ServerStateNode_Root.Instance.Camera.BlackValue.Get();
			m_MultipleTrackBarGamma.Value3 = (int)(uint)HWServerConnection.ServerStateNode_Root.Instance.Camera.WhiteValue.Get();

			double dBlackValue = 100.0 * m_MultipleTrackBarGamma.Value1 / (m_MultipleTrackBarGamma.OuterMax1 - m_MultipleTrackBarGamma.OuterMin1);
			double dWhiteValue = 100.0 * m_MultipleTrackBarGamma.Value3 / (m_MultipleTrackBarGamma.OuterMax2 - m_MultipleTrackBarGamma.OuterMin2);

			m_LabelBlack.Text = Math.Round(dBlackValue, 1).ToString() + " %";
			m_LabelWhite.Text = Math.Round(dWhiteValue, 1).ToString() + " %";
		}

		/// <summary>
		/// Unlike the other Update methods, this assigns Value directly instead of
		/// ValueWithoutEvent. The node is unboxed straight to int, so it must hold a boxed int.
		/// </summary>
		protected void UpdateBrightnessControls() 
		{
			int iBrightness = (int)HWServerConnection.ServerStateNode_Root.Instance.Camera.Brightness.Get();
			m_TrackBarBrightness.Value = iBrightness; 
			m_TextBoxBrightness.Text = System.Convert.ToString(iBrightness);
		}

		/// <summary>
		/// Adds the RFC toggle button to the toolbar when CanDoRelFocusCorrection is true and
		/// removes it otherwise. It then enables or disables the histogram button for colour
		/// cameras in colour format and relayouts the panel; any exception is traced rather than
		/// rethrown.
		/// </summary>
		protected void UpdateMiniToolBar()
		{
			try
			{
				// check if rfc is possible or not. this information depends on the type of camera and the length of the
				// beamsplitter used.
				bool bRFCPossible = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.IsRelFocusCorrectionPossible.Get();
				bool bRFCButtonActive = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.CanDoRelFocusCorrection.Get();
				bool bColourCam = HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoColour.Value;
				bool bIsColor = HWServerConnection.ServerStateNode_Root.Instance.Camera.Format.IsColor.Value;
				
				VelmeTro.SubControls.ToolBarBtn oRFCButton = GetButton("RFC"); 
				
				if(bRFCButtonActive)
				{
					
					// if button not created yet - create it new.
					if(oRFCButton == null)
					{
						// The button is only created when GetButton finds none tagged "RFC", so
						// repeated calls while RFC stays possible do not add a second button.
						System.Windows.Forms.ToolTip aToolTip = new ToolTip();
						oRFCButton = new VelmeTro.SubControls.ToolBarBtn();
						
						oRFCButton.Style = ToolBarBtnStyle.Toggle;
						oRFCButton.Text = "RFC";
						oRFCButton.Index = 3;
						oRFCButton.Enabled = true;
						oRFCButton.Tag = "RFC";
						
						aToolTip.SetToolTip(oRFCButton, ResObj.Instance.GetString("ID_ToolTip_ShowRFCDialog"));
						m_ToolBar.Buttons.Insert(3, oRFCButton) ;

						// The toolbar grid becomes five columns in one row, but the 100 by 22 size
						// is overridden by ResizeControls below, which allows 20 pixels per
						// button.
						this.m_ToolBar.Columns = 5;														
						this.m_ToolBar.Rows = 1;
						m_ToolBar.Size = new Size(100, 22);
					} // end if RFC button not created.
				} // End if RFC possible.
				else
				{		
					// remove button if created
					if(oRFCButton != null)
					{
						m_ToolBar.Buttons.Remove(oRFCButton);
					} // End if RFC button created.						
				} // End if not RFC possible.

				// For a colour camera in colour format an open histogram is closed first, and the
				// histogram button is disabled and unchecked; otherwise the button is re-enabled
				// with its check state left as it was.
				if(bColourCam && bIsColor)
				{
					if(btnHistogram.CheckState)
					{
						HideHistogram();
					}

					btnHistogram.Enabled = false;
					btnHistogram.CheckState = false;
				}
				else
				{
					btnHistogram.Enabled = true;
				}

				// Relayout is needed because the toolbar button count and the histogram may both
				// have changed above.
				ResizeControls();

			} // End try.
			catch(System.Exception Ex)
			{
				DebugTracer aTracer = new DebugTracer();
				aTracer.Write(Ex);
				aTracer.Trace();
			} // End catch.
		}

		/// <summary>
		/// Removes the histogram and its black, gamma and white labels from the panel, disposes the
		/// histogram and nulls the field so ResizeControls skips the histogram row. When the field
		/// is already null, nothing happens.
		/// </summary>
		protected void HideHistogram()
		{
			if(m_Histogram != null)
			{
				this.Controls.Remove(m_Histogram);
				this.Controls.Remove(this.m_LabelBlack);
				this.Controls.Remove(this.m_LabelGamma);	
				this.Controls.Remove(this.m_LabelWhite);
				
				m_Histogram.Dispose();
				m_Histogram = null;
				ResizeControls();
			}
		}

		/// <summary>
		/// The overlap checkbox is shown only when the camera can do synchronous read-out, and its
		/// check state comes from m_bOverlapModeActive rather than from the server.
		/// </summary>
		protected void UpdateOverlapControls()
		{
			bool bIsPrimoCam = HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoSynchronuosReadOut.Value;
			m_CheckBoxOverlapMode.Visible = bIsPrimoCam;
			if(bIsPrimoCam)
			{
				m_CheckBoxOverlapMode.Checked = m_bOverlapModeActive;
			}
		}
		
		/// <summary>
		/// Builds the title from the caption resource, the binning text, the pixel size, the
		/// physical image size from GetImageSize and the exposure text. The title is assigned only
		/// when it differs from the current text. The same pieces are then stored in the config
		/// subject, and the observer is updated last, after all three strings are set.
		/// </summary>
		protected void UpdateValues() 
		{
			uint imageSizeX = (uint)HWServerConnection.ServerStateNode_Root.Instance.Camera.Format.ImageSizeX.Get();
			uint imageSizeY = (uint)HWServerConnection.ServerStateNode_Root.Instance.Camera.Format.ImageSizeY.Get();
			
			// Create new Values for ConfigSubject
			string strSize = imageSizeX.ToString () + " * " + imageSizeY.ToString () + " px";
            // A single space stands in for the binning text when the combobox has no selection
            // (SelectedIndex -1).
            string binningText = " ";

            // String for Binning
            if (m_ComboBoxBinning.SelectedIndex > -1)
				binningText = (string)m_ComboBoxBinning.Items[m_ComboBoxBinning.SelectedIndex];

			// Exposure is taken from the text box and unit label, so it reflects what the panel
			// currently shows, not a fresh server read.
			string text =  m_TextBoxExposure.Text + " " + m_LabelExposureTimeUnit.Text;

			// Change the text for the title bar
			string strText = ResObj.Instance.GetString("ID_ModuleImageWF_Caption");
			strText += "  " + binningText;
			strText +=  " | " + strSize;
			strText += " | " + GetImageSize();
			strText += " | " + text;
			
			// Change the title
			if (this.Text.CompareTo(strText) != 0) 
				this.Text = strText;

			// Update the subject node
			m_ConfigSubject.BinningString.Set(binningText);
			m_ConfigSubject.ImageSizeString.Set(strSize);
			m_ConfigSubject.ExposureTimeString.Set(text);

			m_Observer.Update();
		}

		/// <summary>
		/// Formats the physical image size from Acquire.ImageSizeInfo, each axis with its own unit.
		/// One LMSQuantity is reused, so its BaseUnit and Value are reset before each
		/// CreateFullString call.
		/// </summary>
		private string GetImageSize()
		{
			string result = null;
			ServerStateNode_AcquireImageSizeInfo aSizeInfo= HWServerConnection.ServerStateNode_Root.Instance.Acquire.ImageSizeInfo;

			//for x
			double imImageSizeX= (double)aSizeInfo.ImageSizeX.Get();
			double imImageSizeY= (double)aSizeInfo.ImageSizeY.Get();

			LMSQuantity lmsqImageSize= new LMSQuantity();
			lmsqImageSize.BaseUnit=(string)aSizeInfo.UnitImageSizeX.Get();
			lmsqImageSize.Value=imImageSizeX;					
			string strImageSizeX=lmsqImageSize.CreateFullString(imImageSizeX,2);

			// for y
			lmsqImageSize.BaseUnit=(string)aSizeInfo.UnitImageSizeY.Get();
			lmsqImageSize.Value=imImageSizeY;					
			string strImageSizeY=lmsqImageSize.CreateFullString(imImageSizeY,2);

			// together
			result=strImageSizeX + " * " + strImageSizeY;
			return result;
		}

		/// <summary>
		/// Stacks rows downward starting at x 8, y 25 with a running y, and rows the camera lacks
		/// are skipped so they leave no gap. In ATL mode the binning and toolbar row and the colour
		/// capture row are hidden, and the slider rows restart at y 25.
		/// </summary>
		protected void ResizeControls() 
		{
			// left border
			int x = 8;
			// top border
			int y = 25;
			// height of all controls (label, trackbar, edit box, etc.)
			int height = 18;

			bool bIsColourCamera = HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoColour.Value;
            bool bIsOneMonitorMode = (bool)GUISubject.GUISubjectNode.Instance.IsOneMonitorSolution.Get();

			// show Fluorchromes combobox only in one monitor mode
			m_LabelFluorochromes.Visible = m_ComboBoxFluorochromes.Visible = bIsOneMonitorMode;

			bool IsATLMode = ( (int)EATLUIMode.eATLUIModeATL == HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Value);

			// The gain combobox is disabled while the GIST panel extension is shown.
			if (m_bShowGISTPanel)
			{
				m_ComboBoxGain.Enabled = false;
			} 
			else
			{
				m_ComboBoxGain.Enabled = true;
			}

			m_LabelBinning.Visible = !IsATLMode;
			m_ComboBoxBinning.Visible = !IsATLMode;
			m_ToolBar.Visible = !IsATLMode;

			// Binning
			m_LabelBinning.Location = new Point(x, y);
			m_LabelBinning.Size = new Size(45, 23);	
			m_ComboBoxBinning.Location = new Point(m_LabelBinning.Right + 5, m_LabelBinning.Top);
			m_ComboBoxBinning.Size = new Size(80, 23);
			
			// ToolBar
			int iWidth = 20 * this.m_ToolBar.Buttons.Count;
			this.m_ToolBar.Size = new Size( iWidth, 22);
			this.m_ToolBar.Location = new Point(this.Right - this.m_ToolBar.Size.Width - 20, y);
			 
			// The 23 pixel binning label at y 25 puts the next row at y 48.
			y = m_LabelBinning.Bottom ;

			// If we have a colour camera, the colour capture modes must be added
			if( bIsColourCamera )
			{
				m_lblColorCaptureMode.Visible = !IsATLMode;
				m_cbColorCaptureMode.Visible = !IsATLMode;

				m_lblColorCaptureMode.Location = new Point( x, y + 10);
				m_cbColorCaptureMode.Location = new Point( m_lblColorCaptureMode.Right + 5, y + 7);

				// Colour cameras get an extra capture-mode row, and y moves below its combobox.
				y = m_cbColorCaptureMode.Bottom;
			}

			// for Brightness - Slider
			y += (int)height;

			// In ATL mode the binning row above is hidden, so the sliders move up to the top
			// border.
			if( IsATLMode )
				y = 25;

			// Brightness and exposure rows share this y position; UpdateAutoExposureControls makes
			// only one of them visible.
			m_LabelBrightness.Location = new Point(8, y);
			m_LabelBrightness.Size = new Size(60, 23);
			m_TrackBarBrightness.Location = new Point(m_LabelBrightness.Right, y);
			m_TrackBarBrightness.Size = new Size(160, 32);
			m_TextBoxBrightness.Location = new Point(m_TrackBarBrightness.Right, y+1);
			m_TextBoxBrightness.Size = new Size(45, 23);

			// for Exposure - Slider
			m_LabelExposure.Location = new Point(8, y);
			m_LabelExposure.Size = new Size(60, 23);
			m_TrackBarExposure.Location = new Point(m_LabelExposure.Right, y);
			m_TrackBarExposure.Size = new Size(160, 32);
			m_TextBoxExposure.Location = new Point(m_TrackBarExposure.Right, y+1);
			m_TextBoxExposure.Size = new Size(45, 23);
			m_LabelExposureTimeUnit.Location = new Point(m_TextBoxExposure.Right, y+1);
			m_LabelExposureTimeUnit.Size = new Size(20, 23);

			// y-position of TrackBarExposure might have been updat
			y = m_TrackBarExposure.Bottom  + 1;

			if (bIsOneMonitorMode)
			{
				m_LabelFluorochromes.Location = new Point(8, m_TrackBarExposure.Bottom + 5);
				m_LabelFluorochromes.Size = new Size(80, 23);
				m_ComboBoxFluorochromes.Location = new Point(m_LabelFluorochromes.Right + 5, m_LabelFluorochromes.Top);
				m_ComboBoxFluorochromes.Size = new Size(120, 23);
				
				y = m_ComboBoxFluorochromes.Bottom + 5;
			}

			// The gain row is laid out when the slider is used and gainMax is above zero, or
			// always when the combobox is used. Otherwise y does not advance for gain.
			float gainMax = (float) HWServerConnection.ServerStateNode_Root.Instance.Camera.GainValueMax.Get();
			// for Gain - Slider OR gain combobox
			if (gainMax > 0 || !m_GainSlider)
			{
				m_LabelGain.Location = new Point(8, y);
				m_LabelGain.Size = new Size(60, 23);

				if (m_GainSlider) 
				{
					m_TrackBarGain.Location = new Point(m_LabelGain.Right, y);
					m_TrackBarGain.Size = new Size(160, 32);
					m_TextBoxGain.Location = new Point(m_TrackBarGain.Right, y+1);
					m_TextBoxGain.Size = new Size(45, 23);
					
					y = m_TrackBarGain.Bottom + 1;
				} 
				else
				{
					if (bIsOneMonitorMode)
					{
						// In one-monitor mode the gain combobox lines up with the fluorochrome
						// combobox column.
						m_ComboBoxGain.Location = new Point(m_LabelFluorochromes.Right + 5, y);
						m_ComboBoxGain.Size = new Size(120, 23);
						
						y = m_ComboBoxGain.Bottom + 1;
					}
					else
					{
						// The combobox is centred under the exposure trackbar: (160 - 120) / 2 =
						// 20, so it starts 20 pixels right of the trackbar's left edge.
						int x2 =  m_TrackBarExposure.Left + (m_TrackBarExposure.Size.Width - m_ComboBoxGain.Size.Width)/2;
						m_ComboBoxGain.Location = new Point(x2, y);
						m_ComboBoxGain.Size = new Size(120, 23);
						
						y = m_ComboBoxGain.Bottom + 1;
					}
				}
			}

			// for EM-Gain - Slider
			if ((bool) HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoEMGainValue.Get()) 
			{
				m_LabelEMGain.Location = new Point(8, y);
				m_LabelEMGain.Size = new Size(60, 23);
				m_TrackBarEMGain.Location = new Point(m_LabelEMGain.Right, y);
				m_TrackBarEMGain.Size = new Size(160, 32);
				m_TextBoxEMGain.Location = new Point(m_TrackBarEMGain.Right, y+1);
				m_TextBoxEMGain.Size = new Size(45, 23);

				y = m_TrackBarEMGain.Bottom + 1;
			}

			// for Color - Slider
			if ((bool) HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoColour.Get() && (bool) HWServerConnection.ServerStateNode_Root.Instance.Camera.Format.IsColor.Get()) 
			{
				m_LabelColor.Location = new Point(8, y);
				m_LabelColor.Size = new Size(60, 23);
				m_TrackBarColor.Location = new Point(m_LabelColor.Right, y);
				m_TrackBarColor.Size = new Size(160, 32);
				m_TextBoxColor.Location = new Point(m_TrackBarColor.Right, y+1);
				m_TextBoxColor.Size = new Size(45, 23);

				y = m_TrackBarColor.Bottom + 1;
			}

			// for LightMode / zoom - Slider
			bool isCanDoZoom = (bool) HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.CanDoZoom.Get(); 

			// The zoom row and the light-mode row share the same y, and exactly one of them is
			// visible depending on CanDoZoom. y then advances from the intensity toolbar's bottom
			// in both cases.
			m_LabelZoom.Location = new Point(8, y);
			m_LabelZoom.Size = new Size(60, 23);
			m_LabelZoom.Visible = isCanDoZoom;
			m_TrackbarZoom.Location = new Point(m_LabelZoom.Right, y);
			m_TrackbarZoom.Size = new Size(160, 32);
			m_TrackbarZoom.Visible = isCanDoZoom;
			m_TextBoxZoom.Location = new Point(m_TrackbarZoom.Right, y+1);
			m_TextBoxZoom.Size = new Size(45, 23);
			m_TextBoxZoom.Visible = isCanDoZoom;

			m_LabelLightMode.Location = new Point(8, y+2);
			m_LabelLightMode.Size = new Size(60, 23);
			m_LabelLightMode.Visible = !isCanDoZoom;

			m_ToolBarIntensity.Location = new Point(m_LabelLightMode.Right + 5, y+2);
			m_ToolBarIntensity.Visible = !isCanDoZoom;
			
			y = m_ToolBarIntensity.Bottom + 2;

			// With intensity support, three scale labels sit under the trackbar at its left edge,
			// its centre and its right edge. Without it, only an 8 pixel gap is added.
			bool canDoIntensity =  (bool) HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.CanDoIntensity.Get();
			if(canDoIntensity)
			{
				m_LabelIntensity.Location = new Point(8, y);
				m_LabelIntensity.Size = new Size(60, 23);
				m_TrackBarIntensity.Location = new Point(m_LabelIntensity.Right, y);
				m_TrackBarIntensity.Size = new Size(160, 32);
				m_TextBoxIntensity.Location = new Point(m_TrackBarIntensity.Right, y+1);
				m_TextBoxIntensity.Size = new Size(45, 23);

				m_LabelIntensityUnit.Location = new Point(m_TextBoxIntensity.Right, y+1);
				m_LabelIntensityUnit.Size = new Size(20, 23);

				m_LabelIntensityA.Location = new Point(m_TrackBarIntensity.Left, m_TrackBarIntensity.Bottom + 1);
				m_LabelIntensityA.Size = new Size(30,15);
				// The centre label is shifted left by half its 30 pixel width, e.g. a trackbar at
				// x 68 with width 160 gives 68 + 80 - 15 = 133.
				m_LabelIntensityB.Location = new Point(m_TrackBarIntensity.Left + m_TrackBarIntensity.Size.Width/2 - 15,  m_TrackBarIntensity.Bottom + 1);
				m_LabelIntensityB.Size = new Size(30,15);
				m_LabelIntensityC.Location = new Point(m_TrackBarIntensity.Right - 30,  m_TrackBarIntensity.Bottom + 1);
				m_LabelIntensityC.Size = new Size(30,15);

				y = m_LabelIntensityC.Bottom + 10;
			}
			else
			{
				y += 8;
			}

			// add the histogram
			if(m_Histogram != null) 
			{	
				// The histogram spans the panel width minus 40 pixels and is 120 pixels high.
				m_Histogram.Location = new Point(18, y);
				m_Histogram.Size = new Size(this.Width - 40, 120);
				y = m_Histogram.Bottom + 10;
			}
			
			// check if overlap mode possible
			bool bOverlapPossible = HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoSynchronuosReadOut.Value;
			if(bOverlapPossible)
			{
				// add the controls for the primovert_overlap checkbox.
				m_CheckBoxOverlapMode.Location = new Point(8, y);
				y = m_CheckBoxOverlapMode.Bottom + 8;
			}

			// ResizeRGBCameraControls receives the current y and returns the y below whatever it
			// lays out.
			y = ResizeRGBCameraControls(y);

			// AdditionalHeight is reset on every pass; the advanced features panel takes a 36
			// pixel row, plus its ExtendedHeight while it is expanded.
			this.AdditionalHeight = 0;
			bool isAdvancedFeaturesActive = HWServerConnection.ServerStateNode_Root.Instance.Camera.IsCameraAdvancedFeaturesActive.Value;
			if(isAdvancedFeaturesActive && m_panelAdvancedFeatures != null)
			{
				m_panelAdvancedFeatures.Location = new Point(15, y);
				y += 36;

				if(m_panelAdvancedFeatures.PanelState == ControlPanelState.Expanded)
				{
					AdditionalHeight = m_panelAdvancedFeatures.ExtendedHeight;
				}
			}
			// Height is changed and SendSizeChangedEvent raised only while the panel is expanded
			// and the height actually differs, so repeated layouts with the same result raise no
			// event.
			if(this.Height != y + AdditionalHeight && PanelState == ControlPanelState.Expanded)
			{
				this.Height = y + AdditionalHeight;
				SendSizeChangedEvent();
			} // End if not same height.
		}
		
		/// <summary>
		/// Linear search over m_ToolBar for a button whose Tag string equals sID; if several match,
		/// the last one wins, and null is returned when none does. Every non-null Tag is cast to
		/// string, so a non-string tag would throw InvalidCastException.
		/// </summary>
		private VelmeTro.SubControls.ToolBarBtn GetButton(string sID) 
		{
			VelmeTro.SubControls.ToolBarBtn oResult = null;
			string sTag = "";
			foreach (VelmeTro.SubControls.ToolBarBtn oButton in m_ToolBar.Buttons) 
			{
				if (oButton.Tag != null) 
				{
					sTag = (string)oButton.Tag ;

					if (sTag == sID) 
					{
						oResult = oButton;
					} 
				} 
			}
			return oResult;
		}

		/// <summary>
		/// Acts only when the requested state differs from m_bShowGISTPanel. Layout is recomputed
		/// once with the new flag and again after the GISTCameraPanelExtension has been constructed
		/// for this panel.
		/// </summary>
		private void ShowGISTExtension(bool Active)
		{
			if (Active != m_bShowGISTPanel)
			{
				m_bShowGISTPanel=Active;
				
				ResizeControls();			
				LASAF.GISTWizard.GISTCameraPanelExtension GISTButton = new LASAF.GISTWizard.GISTCameraPanelExtension(this, Active);
				ResizeControls();			
			}
		}

	}
}
