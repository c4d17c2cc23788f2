/*
 * Turns edits in the image-acquisition controls (trackbars, text boxes, combo boxes, radio buttons
 * and buttons) into writes on the shared camera state tree at
 * ServerStateNode_Root.Instance.Camera. Most handlers follow the same path: read the widget value,
 * scale it by a display factor, clamp it to the limits held in the camera node, look up the active
 * channel with GetChannelFromIndex, set the node, call m_Observer.Update() and then refresh the
 * paired widget. Exposure, gain, EM gain, intensity, zoom, intensity mode and colour gain mode are
 * written per channel. Colour saturation, brightness, gamma, black and white points, overlap mode
 * and colour capture mode are camera-wide. Conversion errors are caught and reported through trace
 * output plus a message box or a validation message on the text box.
 */
using System;
using System.Windows.Forms;
using SoftwarePatterns;
using VelmeTro.GUI;
using HWServerConnection;
using LASLife;
using LASLife.GlobalHelper;
using GUISubject;




using ImageProcessing;
using PeldaRa;

namespace LASLife.Modules
{
	public partial class ModuleImageWF : LMSControlPanel
	{
		/// <summary>
		/// The trackbar holds an exposure index, not a time. When same-for-all is on and the active
		/// channel is not the combined ALLINDEX channel, the index goes to the shared
		/// SameExposureTimeIndex. Otherwise it goes to the channel's own ExposureTimeIndex. The
		/// text box, the observers and the derived values are refreshed afterwards.
		/// </summary>
		private void m_TrackBarExposure_ValueChanged(object sender, System.EventArgs e)
		{
			try
			{
				int lValue = this.m_TrackBarExposure.Value;

				// Both the same-for-all flag and the active channel are read from the state tree
				// on every call, so a channel switch made elsewhere takes effect at once.
				bool	bExposureTimeSameForAll = ServerStateNode_Root.Instance.Camera.ChannelList.IsSameExposureTimeForAllChannelsActive.Value;
				uint	uiChannelIndex = (uint)ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
				
				int			iChannelIndex = (int)uiChannelIndex;
				ServerStateNode_CameraChannel Channel = GetChannelFromIndex(iChannelIndex);
				
				// check if channel found
				if(null != Channel)
				{
					// Example: with same-for-all on and channel 2 active, the shared index is
					// written. With same-for-all on and ALLINDEX active, the combined channel's
					// own index is written.
					if(bExposureTimeSameForAll && iChannelIndex != (int)CamChannelCombiner.ALLINDEX )
					{
						ServerStateNode_Root.Instance.Camera.ChannelList.SameExposureTimeIndex.Set((uint)lValue);
					}
					else
					{
						Channel.ExposureTimeIndex.Set((uint)lValue);
					}

					// Observers are notified only after the node is written, so any listener
					// reading the node sees the new index.
					m_Observer.Update();

                    // SetExposureText receives the index rather than a time and produces the
                    // displayed text from it.
                    SetExposureText((uint)lValue);

					this.m_TextBoxExposure.Update();

					UpdateValues();
				}				
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :"+ex.Message);
				RALVONOMessageBox.Show("Sorry, this is not a valid number.");
			}
		}
		
		/// <summary>
		/// Unlike the trackbar, the text box carries an exposure time in display units. It is
		/// converted to internal units, clamped, and then written to SameExposureTime or to the
		/// channel's ExposureTime, following the same same-for-all rule as the trackbar.
		/// UpdateExposureControls then brings the trackbar and text back in line with the stored
		/// value.
		/// </summary>
		private void m_TextBoxExposure_TextSubmitted(object sender, System.EventArgs e)
		{
			try
			{
				float	lValue = (float)Convert.ToDouble(this.m_TextBoxExposure.Text);

				// calculate internal usage from display, e.g ms to micros
				lValue = lValue / m_ExposureTimeUnitFactor;
				
				// The display value is divided by m_ExposureTimeUnitFactor before clamping. With a
				// factor of 0.001, for example, an entry of 5 becomes 5000 internal units.
				float	lValueMin = (float)(ServerStateNode_Root.Instance.Camera.ExposureTimeMin.Get());
				float	lValueMax = (float)(ServerStateNode_Root.Instance.Camera.ExposureTimeMax.Get());
				
				// Clamping applies the upper limit first and then the lower one. With min 10 and
				// max 1000, an entry of 2000 becomes 1000 and an entry of 2 becomes 10. If min
				// were above max, the result would be min.
				lValue = Math.Min( lValueMax, lValue);
				lValue = Math.Max( lValueMin, lValue);
				
				bool	bExposureTimeSameForAll = ServerStateNode_Root.Instance.Camera.ChannelList.IsSameExposureTimeForAllChannelsActive.Value;
				uint	uiChannelIndex = (uint)ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
				
				int			iChannelIndex = (int)uiChannelIndex;
				ServerStateNode_CameraChannel Channel = GetChannelFromIndex(iChannelIndex);
				
				// check if channel found
				if(null != Channel)
				{
					if(bExposureTimeSameForAll && iChannelIndex != (int)CamChannelCombiner.ALLINDEX )
					{
						ServerStateNode_Root.Instance.Camera.ChannelList.SameExposureTime.Set(lValue);
					}
					else
					{
						Channel.ExposureTime.Set(lValue);
					}

					m_Observer.Update();
		
					UpdateExposureControls();

					UpdateValues();

					// The flag is set only after a successful write to an existing channel. It
					// re-arms the error message handled in the catch below.
					m_bExposureValid=true;
				}				
			}
			catch(Exception ex)
			{
				// Only the first failure after a success shows the message box. The flag is then
				// cleared, so repeated bad entries stay silent until a valid value is submitted.
				if(m_bExposureValid)
				{
					m_bExposureValid=false;
					DebugSystem.Trace(ex.ToString());
					Console.WriteLine("Exception :"+ex.Message);
					RALVONOMessageBox.Show("Sorry, this is not a valid number.");
				}
			}
		}

		
		/// <summary>
		/// The integer trackbar position is divided by m_fGainFactor to give a float gain. With a
		/// factor of 10, for example, position 25 gives 2.5. The result is clamped to the camera's
		/// gain limits and written to the active channel.
		/// </summary>
		private void m_TrackBarGain_ValueChanged(object sender, System.EventArgs e)
		{
			try
			{
				float lValue = (float)m_TrackBarGain.Value/m_fGainFactor;
				
				float	lValueMin = (float)(ServerStateNode_Root.Instance.Camera.GainValueMin.Get());
				float	lValueMax = (float)(ServerStateNode_Root.Instance.Camera.GainValueMax.Get());
				
				lValue = Math.Min( lValueMax, lValue);
				lValue = Math.Max( lValueMin, lValue);
				
				uint	uiChannelIndex = (uint)ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
				
				int			iChannelIndex = (int)uiChannelIndex;
				ServerStateNode_CameraChannel Channel = GetChannelFromIndex(iChannelIndex);
				
				// check if channel found
				if(null != Channel)
				{
					Channel.GainValue.Set(lValue);

					m_Observer.Update();

					if (this.m_bTypeGainInt == true)
					{
						// In integer gain mode the cast truncates toward zero, so a clamped gain
						// of 2.7 is displayed as "2".
						this.m_TextBoxGain.Text = Convert.ToString((int)lValue);
					}
					else
					{
						this.m_TextBoxGain.Text = Convert.ToString(lValue);
					}
					
					this.m_TextBoxGain.Update();
				}
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :"+ex.Message);
				RALVONOMessageBox.Show("Sorry, this is not a valid number.");
			}
		}
		
		/// <summary>
		/// The text is parsed as an integer or as a double, depending on m_bTypeGainInt. In integer
		/// mode an entry such as "2.5" throws FormatException and lands in the catch.
		/// UpdateGainControls runs even when no channel was found, so the controls always resync
		/// with the stored gain.
		/// </summary>
		private void m_TextBoxGain_TextSubmitted(object sender, System.EventArgs e)
		{
			try
			{
				float lValue = 0;

				if (this.m_bTypeGainInt == true)
				{
					lValue = Convert.ToInt32(this.m_TextBoxGain.Text);
				}
				else
				{
					lValue = (float)Convert.ToDouble(this.m_TextBoxGain.Text);
				}

				float	lValueMin = (float)(ServerStateNode_Root.Instance.Camera.GainValueMin.Get());
				float	lValueMax = (float)(ServerStateNode_Root.Instance.Camera.GainValueMax.Get());
				
				lValue = Math.Min( lValueMax, lValue);
				lValue = Math.Max( lValueMin, lValue);
				
				uint	uiChannelIndex = (uint)ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
				
				int			iChannelIndex = (int)uiChannelIndex;
				ServerStateNode_CameraChannel Channel = GetChannelFromIndex(iChannelIndex);
				
				// check if channel found
				if(null != Channel)
				{
					Channel.GainValue.Set(lValue);
					
					m_Observer.Update();
				}
				
				UpdateGainControls();

				m_GainValid=true;
			}
			catch(Exception ex)
			{
				// This uses the same show-once rule as exposure, through m_GainValid. The message
				// names integers when integer gain mode is active.
				if(m_GainValid)
				{
					m_GainValid=false;
					DebugSystem.Trace(ex.ToString());
					Console.WriteLine("Exception :"+ex.Message);
					String sMessage="Sorry, this is not a valid number.";
					if (this.m_bTypeGainInt == true)
					{
						sMessage="Sorry, this is not a valid 'integer' number.";
					}

					m_TextBoxGain.ShowValidationMessage(sMessage);
				}
			}
		}


		
		/// <summary>
		/// The EM gain is clamped in uint arithmetic to the camera limits and stored per channel.
		/// Failures here are only traced; no message is shown.
		/// </summary>
		private void m_TrackBarEMGain_ValueChanged(object sender, System.EventArgs e)
		{
			try
			{
				uint lValue = (uint)m_TrackBarEMGain.Value;
				
				uint	lValueMin = (uint)(ServerStateNode_Root.Instance.Camera.EMGainValueMin.Get());
				uint	lValueMax = (uint)(ServerStateNode_Root.Instance.Camera.EMGainValueMax.Get());
				
				lValue = Math.Min( lValueMax, lValue);
				lValue = Math.Max( lValueMin, lValue);
				
				uint	uiChannelIndex = (uint)ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
				
				int			iChannelIndex = (int)uiChannelIndex;
				ServerStateNode_CameraChannel	Channel = GetChannelFromIndex(iChannelIndex);
				
				// check if channel found
				if(null != Channel)
				{
					Channel.EMGainValue.Set((uint)lValue);
					m_Observer.Update();

					this.m_TextBoxEMGain.Text = Convert.ToString(lValue);
					this.m_TextBoxEMGain.Update();
				}
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
			}
		}
		
		/// <summary>
		/// The entry is parsed and clamped as a signed int before the cast to uint. A typed value
		/// of -5 with a minimum of 0 therefore becomes 0 rather than wrapping. UpdateEMGainControls
		/// runs whether or not a channel was found.
		/// </summary>
		private void m_TextBoxEMGain_TextSubmitted(object sender, System.EventArgs e)
		{
			try
			{
				int lValue = Convert.ToInt32(this.m_TextBoxEMGain.Text);
				
				int	lValueMin = (int)(uint)(ServerStateNode_Root.Instance.Camera.EMGainValueMin.Get());
				int	lValueMax = (int)(uint)(ServerStateNode_Root.Instance.Camera.EMGainValueMax.Get());
				
				lValue = Math.Min( lValueMax, lValue);
				lValue = Math.Max( lValueMin, lValue);
				
				uint	uiChannelIndex = (uint)ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
				
				int			iChannelIndex = (int)uiChannelIndex;
				ServerStateNode_CameraChannel	Channel = GetChannelFromIndex(iChannelIndex);
				
				// check if channel found
				if(null != Channel)
				{
					Channel.EMGainValue.Set((uint)lValue);
					
					m_Observer.Update();
				}
				
				UpdateEMGainControls();
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :"+ex.Message);
				m_TextBoxEMGain.ShowValidationMessage("Sorry, this is not a valid number.");
			}
		}
		
		
		/// <summary>
		/// The trackbar value is written to the channel's Intensity without further clamping, so
		/// the trackbar's own range is the only bound on this path.
		/// </summary>
		private void m_TrackBarIntensity_ValueChanged(object sender, System.EventArgs e)
		{
			try
			{
				uint	uiChannelIndex		= (uint)ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
				int		iChannelIndex		= (int)uiChannelIndex;
				ServerStateNode_CameraChannel Channel= GetChannelFromIndex(iChannelIndex);
				
				// check if channel found
				if(null != Channel)
				{
					Channel.Intensity.Set(m_TrackBarIntensity.Value);
					
					this.m_TextBoxIntensity.Text = Convert.ToString(m_TrackBarIntensity.Value);
					this.m_TextBoxColor.Update();

					m_Observer.Update();
				}
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :"+ex.Message);
				RALVONOMessageBox.Show("Sorry, this is not a valid number.");
			}
		}
		
		/// <summary>
		/// The trackbar stores zoom multiplied by 1000; position 1500, for example, means zoom 1.5.
		/// The text box handler calls this method directly with null event args, so the body must
		/// not use e.
		/// </summary>
		private void m_TrackbarZoom_ValueChanged(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				uint	uiChannelIndex		= (uint)ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
				int		iChannelIndex		= (int)uiChannelIndex;
				ServerStateNode_CameraChannel Channel= GetChannelFromIndex(iChannelIndex);
				
				// check if channel found
				if(null != Channel)
				{
					double lValue = (double)m_TrackbarZoom.Value/1000;

					Channel.MicMotorZoom.Set(lValue);
							
					this.m_TextBoxZoom.Text = lValue.ToString();
					this.m_TextBoxZoom.Update();
							
					m_Observer.Update();
				}
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :"+ex.Message);

				RALVONOMessageBox.Show("Sorry, this is not a valid number.");
			}

		}

		/// <summary>
		/// The typed zoom is clamped to ZoomMin/ZoomMax only once a channel is found. A changed
		/// value is pushed into the trackbar and then through the trackbar handler, so the channel
		/// node, the text box and the observers are all updated by that one path.
		/// </summary>
		private void m_TextBoxZoom_TextSubmitted(object sender, EventArgs e)
		{
			try
			{
				double	lValue	= Convert.ToDouble(this.m_TextBoxZoom.Text);
				
				uint	uiChannelIndex		= (uint)ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
				int		iChannelIndex		= (int)uiChannelIndex;
				ServerStateNode_CameraChannel Channel= GetChannelFromIndex(iChannelIndex);
				
				// check if channel found
				if(null != Channel)
				{
					double dCurrentValue = Channel.MicMotorZoom.Value;
					double dMin = (double)(ServerStateNode_Root.Instance.Camera.ChannelList.ZoomMin.Get());
					double dMax = (double)(ServerStateNode_Root.Instance.Camera.ChannelList.ZoomMax.Get());
				
					lValue = Math.Min( dMax, lValue);
					lValue = Math.Max( dMin, lValue);

					// Equal values skip the update. Because of the int cast, 2.3456 becomes
					// position 2345 and is stored as 2.345.
					if (lValue != dCurrentValue)
					{
						m_TrackbarZoom.Value = (int)(lValue * 1000);
						m_TrackbarZoom_ValueChanged(m_TrackbarZoom, null);
					}
				}								
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :"+ex.Message);

				this.m_TextBoxZoom.ShowValidationMessage("Sorry, this is not a valid number.");
			}

		}
		

		

		/// <summary>
		/// The clamped value is only assigned to the intensity trackbar. Nothing here sets
		/// Channel.Intensity; that write is left to the trackbar's value-change handling.
		/// </summary>
		private void m_TextBoxIntensity_TextSubmitted(object sender, System.EventArgs e)
		{
			try
			{
				int		lValue	= Convert.ToInt32(this.m_TextBoxIntensity.Text);
				
				uint	uiChannelIndex		= (uint)ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
				int		iChannelIndex		= (int)uiChannelIndex;
				ServerStateNode_CameraChannel Channel= GetChannelFromIndex(iChannelIndex);
				
				// check if channel found
				if(null != Channel)
				{
					int	iCurrentValue = (int)(Channel.Intensity.Get());
					int	lValueMin = (int)(ServerStateNode_Root.Instance.Camera.ChannelList.IntensityMin.Get());
					int	lValueMax = (int)(ServerStateNode_Root.Instance.Camera.ChannelList.IntensityMax.Get());
					
					lValue = Math.Min( lValueMax, lValue);
					lValue = Math.Max( lValueMin, lValue);

					// do not submit same value again, oterwise slider will flicker
					if (lValue != iCurrentValue)
					{
						m_TrackBarIntensity.Value = lValue;
					}
				}
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :"+ex.Message);
				m_TextBoxIntensity.ShowValidationMessage("Sorry, this is not a valid number.");
			}
		}

		/// <summary>
		/// Colour saturation is camera-wide, so no channel lookup is done. The node gets the
		/// position divided by m_fColorFactor, while the text box shows the raw trackbar position.
		/// </summary>
		private void m_TrackBarColor_ValueChanged(object sender, System.EventArgs e)
		{
			try
			{
				float lValue = (float)m_TrackBarColor.Value/m_fColorFactor;

				ServerStateNode_Root.Instance.Camera.ColorSatValue.Set(lValue);
				
				m_Observer.Update();

				this.m_TextBoxColor.Text = Convert.ToString(m_TrackBarColor.Value);
				this.m_TextBoxColor.Update();				
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :"+ex.Message);
				RALVONOMessageBox.Show("Sorry, this is not a valid number.");
			}
		}
		
		/// <summary>
		/// The typed value is in the same display scale as the trackbar and is divided by
		/// m_fColorFactor before clamping. With a factor of 100, for example, 50 becomes 0.5.
		/// </summary>
		private void m_TextBoxColor_TextSubmitted(object sender, System.EventArgs e)
		{
			try
			{				
				float	lValue = (float)Convert.ToDouble(this.m_TextBoxColor.Text);

				// calculate internal usage from display
				lValue = lValue/this.m_fColorFactor;
				
				float	lValueMin = (float)(ServerStateNode_Root.Instance.Camera.ColorSatValueMin.Get());
				float	lValueMax = (float)(ServerStateNode_Root.Instance.Camera.ColorSatValueMax.Get());
				
				lValue = Math.Min( lValueMax, lValue);
				lValue = Math.Max( lValueMin, lValue);


				ServerStateNode_Root.Instance.Camera.ColorSatValue.Set(lValue);
				m_Observer.Update();

				UpdateColorControls();
				
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :"+ex.Message);
				m_TextBoxColor.ShowValidationMessage("Sorry, this is not a valid number.");
			}
		}

		/// <summary>
		/// Brightness is camera-wide and written as the raw trackbar integer. Only the text box
		/// path below clamps it to BrightnessMin/BrightnessMax.
		/// </summary>
		private void m_TrackBarBrightness_ValueChanged(object sender, System.EventArgs e)
		{
			try
			{
				int lValue = (int)m_TrackBarBrightness.Value;

				ServerStateNode_Root.Instance.Camera.Brightness.Set(lValue);
				m_Observer.Update();

				this.m_TextBoxBrightness.Text = Convert.ToString(lValue);
				this.m_TextBoxBrightness.Update();
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :"+ex.Message);
				RALVONOMessageBox.Show("Sorry, this is not a valid number.");
			}
		
		}
		
		private void m_TextBoxBrightness_TextSubmitted(object sender, System.EventArgs e)
		{
			try
			{
				int		lValue	= Convert.ToInt32(this.m_TextBoxBrightness.Text);

				int		lValueMin = (int)(ServerStateNode_Root.Instance.Camera.BrightnessMin.Get());
				int		lValueMax = (int)(ServerStateNode_Root.Instance.Camera.BrightnessMax.Get());
				
				lValue = Math.Min( lValueMax, lValue);
				lValue = Math.Max( lValueMin, lValue);

				ServerStateNode_Root.Instance.Camera.Brightness.Set(lValue);
				m_Observer.Update();

				UpdateBrightnessControls();
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :"+ex.Message);
				m_TextBoxBrightness.ShowValidationMessage("Sorry, this is not a valid number.");
			}
		}
		
		/// <summary>
		/// A new black point is accepted only if it lies below the current white value, which keeps
		/// black below white. Otherwise the move is ignored and the label keeps its old text.
		/// </summary>
		private void m_MultipleTrackBarGamma_EventValue1Changed(object sender, System.EventArgs e)
		{
			try
			{	
				uint lValue = (uint)((RALVONOMultipleTrackBar)m_MultipleTrackBarGamma).Value1;

				uint whiteValue = (uint)ServerStateNode_Root.Instance.Camera.WhiteValue.Get();

				if(lValue<whiteValue)
				{
					ServerStateNode_Root.Instance.Camera.BlackValue.Set(lValue);
					m_Observer.Update();

					// The label shows the value as a percentage of the range width, rounded to one
					// decimal. For example, 51 with an outer range of 0 to 255 gives 20 %. The
					// minimum is not subtracted from the value.
					double intAsDouble = (100.0 * lValue) / (m_MultipleTrackBarGamma.OuterMax1 - m_MultipleTrackBarGamma.OuterMin1);
					double diff = Math.Round(intAsDouble, 1);
					m_LabelBlack.Text = diff.ToString() + " %";
				}
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :"+ex.Message);

				RALVONOMessageBox.Show("Sorry, this is not a valid number.");
			}
		}
		
		/// <summary>
		/// The middle thumb carries gamma scaled by m_fGammaFactor; dividing by that factor gives
		/// the stored value.
		/// </summary>
		private void m_MultipleTrackBarGamma_EventValue2Changed(object sender, System.EventArgs e)
		{
			try
			{
				// calculate internal usage from display
				float lValue = (float)((RALVONOMultipleTrackBar)m_MultipleTrackBarGamma).Value2/m_fGammaFactor;

				ServerStateNode_Root.Instance.Camera.Gamma.Set(lValue);
				m_Observer.Update();

				m_LabelGamma.Text = Convert.ToString(lValue);
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :"+ex.Message);

				RALVONOMessageBox.Show("Sorry, this is not a valid number.");
			}
		}
		
		/// <summary>
		/// A new white point is accepted only if it lies above the current black value, the mirror
		/// of the black-point check. Its percentage uses the second outer range.
		/// </summary>
		private void m_MultipleTrackBarGamma_EventValue3Changed(object sender, System.EventArgs e)
		{
			try
			{
				uint lValue = (uint)((RALVONOMultipleTrackBar)m_MultipleTrackBarGamma).Value3;

				uint blackValue = (uint)ServerStateNode_Root.Instance.Camera.BlackValue.Get();

				if(lValue>blackValue)
				{
					ServerStateNode_Root.Instance.Camera.WhiteValue.Set(lValue);
					m_Observer.Update();

					double intAsDouble = (100.0 * lValue) / (m_MultipleTrackBarGamma.OuterMax2 - m_MultipleTrackBarGamma.OuterMin2);
					double diff = Math.Round(intAsDouble, 1);
					m_LabelWhite.Text = diff.ToString() + " %";
				}
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :"+ex.Message);

				RALVONOMessageBox.Show("Sorry, this is not a valid number.");
			}
		}
		
		/// <summary>
		/// While a thumb is dragged with the histogram toggle unchecked, any existing histogram
		/// form is discarded and a new one is shown. EndScroll closes it again, so a histogram
		/// opened through the toggle is left alone.
		/// </summary>
		private void m_MultipleTrackBarGamma_StartScroll(object sender, System.EventArgs e)
		{
			if(!m_ToolBar.Buttons[(int)ToolbarButtonIndex.HistoToggle].CheckState)
			{
				if(m_formHistogram!=null)
				{
					m_formHistogram.Dispose();	//this might throw Changed Event!
					m_formHistogram=null;
				}

				ShowHistogram(true);
			}
		}
		private void m_MultipleTrackBarGamma_EndScroll(object sender, System.EventArgs e)
		{
			if(!m_ToolBar.Buttons[(int)ToolbarButtonIndex.HistoToggle].CheckState 
				&& m_formHistogram!=null)
					m_formHistogram.CloseWindow();
		}
		
		private void ModuleImageWF_ExpandFinished(object sender, System.EventArgs e)
		{
			ResizeControls();
		}
		
		private void m_ComboBoxFluorochromes_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The dropdown lists only the active channels, so its position is turned back into the
			// channel's index in the full channel list.
			uint uiChannelIndex = 0;
			int nPosition = -1;
			foreach (ServerStateNode_CameraChannel channel in ServerStateNode_Root.Instance.Camera.ChannelList)
			{
				// Short-circuiting means nPosition counts only active channels, while
				// uiChannelIndex counts every channel. For channels [active, inactive, active]
				// with selection 1, the loop breaks at index 2. Without a match, the index ends at
				// the channel count.
				if ((bool)channel.IsActive.Get() && ++nPosition == m_ComboBoxFluorochromes.SelectedIndex)
					break;
				uiChannelIndex++;
			}
			ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Set(uiChannelIndex);
			// SubjectManager.Update is called here rather than only m_Observer, so every subject
			// refreshes for the new active channel.
			SubjectManager.Update();
		}
		
		/// <summary>
		/// The clicked button's Tag carries the intensity mode as a boxed int, and buttons without
		/// a Tag are ignored. InitIntensityControls rebuilds the intensity widgets for the new
		/// mode.
		/// </summary>
		private void m_ToolBarIntensity_ButtonClick(object sender, EventArgs e)
		{
			LMSToolBar.ToolBarBtnClickEventArgs args = (LMSToolBar.ToolBarBtnClickEventArgs)e;
			if (args.Button.Tag != null)
			{
				uint	uiChannelIndex		= (uint)ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
				int		iChannelIndex		= (int)uiChannelIndex;
				ServerStateNode_CameraChannel Channel= GetChannelFromIndex(iChannelIndex);

				if(null != Channel)
				{
					Channel.IntensityMode.Set((int)args.Button.Tag);
					
					m_Observer.Update();

					InitIntensityControls();
				}
			}
		}
		
		private void m_CheckBoxOverlapMode_CheckedChanged(object sender, System.EventArgs e)
		{
			// The checkbox state is kept in m_bOverlapModeActive as well as written to the camera
			// node.
			m_bOverlapModeActive=m_CheckBoxOverlapMode.Checked;
			ServerStateNode_Root.Instance.Camera.OverlapModeActive.Set(m_bOverlapModeActive);
			m_Observer.Update();
		}
	
		

		private void m_ComboBoxGain_SelectedIndexChanged(object sender, EventArgs e)
		{
			uint uiChannelIndex		= (uint)ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
			int iChannelIndex		= (int)uiChannelIndex;
			ServerStateNode_CameraChannel	Channel= GetChannelFromIndex(iChannelIndex);
				
			// check if channel found
			if(null != Channel)
			{
				// The bounds check skips the case where the selection is cleared and SelectedIndex
				// is -1. Each item is parsed as a number to give the gain.
				if(m_ComboBoxGain.SelectedIndex >= 0
					&& m_ComboBoxGain.SelectedIndex < m_ComboBoxGain.Items.Count)
				{
					float lValue = (float)Convert.ToDouble(m_ComboBoxGain.Items[m_ComboBoxGain.SelectedIndex]);
					Channel.GainValue.Set(lValue);
					m_Observer.Update();				
					SubjectManager.Update();
				}
				
			}	
		}




		/// <summary>
		/// Each of the three colour-gain radio handlers sets ColorGainMode and enables at most one
		/// subcontrol group. RGB enables the RGB group, white balance enables the WB group, and
		/// none enables neither. Each then refreshes the gain values.
		/// </summary>
		private void m_rbGainOptionRGBGain_Click(object sender, EventArgs e)
		{
			uint	uiChannelIndex		= (uint)ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
			int		iChannelIndex		= (int)uiChannelIndex;
			ServerStateNode_CameraChannel Channel= GetChannelFromIndex(iChannelIndex);
				
			// check if channel found
			if(null != Channel)
			{
				Channel.ColorGainMode.Set((int)BRABETIX.ECameraColorGainMode.eCameraGain_RGB);
				m_Observer.Update();
				
				EnableRGBGainSubcontrolsRGB(true);
				EnableRGBGainSubcontrolsWB (false);

				UpdateRGBCameraGainValues();
			}
		}
		private void m_rbGainOptionWB_Click(object sender, EventArgs e)
		{
			uint	uiChannelIndex		= (uint)ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
			int		iChannelIndex		= (int)uiChannelIndex;
			ServerStateNode_CameraChannel Channel= GetChannelFromIndex(iChannelIndex);
				
			// check if channel found
			if(null != Channel)
			{
				Channel.ColorGainMode.Set((int)BRABETIX.ECameraColorGainMode.eCameraGainWhiteBalance);
				m_Observer.Update();
				
				EnableRGBGainSubcontrolsRGB(false);
				EnableRGBGainSubcontrolsWB (true);

				UpdateRGBCameraGainValues();
			}
		}
		private void m_rbGainOptionNone_Click(object sender, EventArgs e)
		{
			uint	uiChannelIndex		= (uint)ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
			int		iChannelIndex		= (int)uiChannelIndex;
			ServerStateNode_CameraChannel Channel= GetChannelFromIndex(iChannelIndex);
				
			// check if channel found
			if(null != Channel)
			{
				Channel.ColorGainMode.Set((int)BRABETIX.ECameraColorGainMode.eCameraGainNone);
				m_Observer.Update();
				
				EnableRGBGainSubcontrolsRGB(false);
				EnableRGBGainSubcontrolsWB (false);

				UpdateRGBCameraGainValues();
			}
		}


		/// <summary>
		/// All three colour trackbars hand their value to the same Submit*Value helpers that the
		/// text boxes use.
		/// </summary>
		private void m_tbGainB_ValueChanged(object sender, EventArgs e)
		{
			SubmitGainBValue(m_tbGainB.Value);
		}

		private void m_tbGainG_ValueChanged(object sender, EventArgs e)
		{
			SubmitGainGValue(m_tbGainG.Value);
		}
		
		private void m_tbGainR_ValueChanged(object sender, EventArgs e)
		{
			SubmitGainRValue(m_tbGainR.Value);
		}


		

		/// <summary>
		/// The typed blue gain is clamped to the trackbar range and submitted first. The trackbar
		/// is then moved through ValueWithoutEvent so its position matches the value just sent.
		/// </summary>
		private void m_txtboxGainB_TextSubmitted(object sender, System.EventArgs e)
		{
			try
			{
				int		lValue	= Convert.ToInt32(this.m_txtboxGainB.Text);

				if (lValue < m_tbGainB.Minimum)
				{
					lValue = m_tbGainB.Minimum;
				}
				else if (lValue > m_tbGainB.Maximum)
				{
					lValue = m_tbGainB.Maximum;
				}

				SubmitGainBValue(lValue);

				m_tbGainB.ValueWithoutEvent = lValue;
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :"+ex.Message);
				m_txtboxGainB.ShowValidationMessage("Sorry, this is not a valid number.");
			}
		}
		
		/// <summary>
		/// Same flow as the blue handler, for the green gain.
		/// </summary>
		private void m_txtboxGainG_TextSubmitted(object sender, System.EventArgs e)
		{
			try
			{
				int		lValue	= Convert.ToInt32(this.m_txtboxGainG.Text);

				if (lValue < m_tbGainB.Minimum)
				{
					lValue = m_tbGainB.Minimum;
				}
				else if (lValue > m_tbGainB.Maximum)
				{
					lValue = m_tbGainB.Maximum;
				}

				SubmitGainGValue(lValue);

				m_tbGainG.ValueWithoutEvent = lValue;
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :"+ex.Message);
				m_txtboxGainG.ShowValidationMessage("Sorry, this is not a valid number.");
			}
		}
		
		/// <summary>
		/// Same flow as the blue handler, for the red gain.
		/// </summary>
		private void m_txtboxGainR_TextSubmitted(object sender, System.EventArgs e)
		{
			try
			{
				int		lValue	= Convert.ToInt32(this.m_txtboxGainR.Text);

				if (lValue < m_tbGainB.Minimum)
				{
					lValue = m_tbGainB.Minimum;
				}
				else if (lValue > m_tbGainB.Maximum)
				{
					lValue = m_tbGainB.Maximum;
				}

				SubmitGainRValue(lValue);

				m_tbGainR.ValueWithoutEvent = lValue;
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :"+ex.Message);
				m_txtboxGainR.ShowValidationMessage("Sorry, this is not a valid number.");
			}
		}



		private void m_btnWBExecute_Click(object sender, EventArgs e)
		{
			// show message and avoid user interaction
			ShowColorCameraWBRunningForm(true);
			// The RGB panel's enabled state is saved in a field before the panel is disabled for
			// the duration of the white balance.
			m_bPrevPanelRGBEnabledState = this.m_PanelRGBControls.Enabled;
			this.m_PanelRGBControls.Enabled = false;			

			// The wait cursor is set here and is not reset within this handler.
			MainFrame.Instance.Cursor = Cursors.WaitCursor;

			// first we need to do a live capture ...
			// stop continuous scan
			// but remember before if we are in live mode
			m_bLiveBeforeWB = StopContinuousScan();

			// The flag must be set before CaptureSingleFrame so that the code reacting to the
			// finished capture knows to start the white balance measurement.
			m_bDoAutoWhiteBalanceAfterSingleCapture = true;

			// do single capture. measurement will be started after capture
			// automatically
			bool isSingleImage = (bool)GUISubjectNode.Instance.SingleImageCapture.Get();
			CaptureSingleFrame(isSingleImage);

			// wait 2sec. ui may not be perfectly updated. if the user presses the ExecuteWhiteBalance button
			// the white balance is not calculated on the right picture (even before it was 'captured')
			System.Threading.Thread.Sleep(2000);

		}


		private void m_btnColorGainReset_Click(object sender, EventArgs e)
		{
			CommandsMicroscope_ResetColorGain cmd = new CommandsMicroscope_ResetColorGain();
			// The wait cursor covers the synchronous cmd.Do() call and is restored once it
			// returns.
			MainFrame.Instance.Cursor = Cursors.WaitCursor;
			cmd.Do();
			MainFrame.Instance.Cursor = Cursors.Default;
		}


		private void m_cbColorCaptureMode_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The combo index is stored directly as the capture mode value, so the item order must
			// match the mode numbering. UpdateRGBCameraGainSettings then refreshes the gain
			// controls for the new mode.
			int index = this.m_cbColorCaptureMode.SelectedIndex;
			ServerStateNode_Root.Instance.Camera.ColorCaptureMode.Set(index);
			m_Observer.Update();
			UpdateRGBCameraGainSettings();
		}



	}
}
