/*
 * Sets up the image module's camera controls (gain, on-chip gain, intensity, zoom, colour
 * saturation, brightness, overlap, gamma with black and white) from values read off the hardware
 * server's camera state tree, and refreshes the binning and exposure controls. Each Init method
 * reads limits and a current value, then shows, hides, enables or disables its controls.
 * Fractional ranges are scaled by a power-of-ten factor kept in a field (m_fGainFactor,
 * m_fColorFactor, m_fGammaFactor) so integer sliders can show them. Most Init methods catch any
 * exception, trace it, print it and show a message box, leaving whatever controls were already set
 * as they are.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using ResLibrary;

namespace LASLife.Modules
{
	#region Imports

    using HWServerConnection;
    using ViewerWindow;
    using BRABETIX;
    using VelmeTro.GUI;
	
	#endregion
    //**************************************************************************/
    public partial class ModuleImageWF: LMSControlPanel
    {
	    /// <summary>
	    /// The gain value list decides between slider and combo box. The slider path reads min, max
	    /// and current gain from the active channel. The combo path lists each gain value and
	    /// selects the camera-level gain.
	    /// </summary>
	    protected void InitGainControls()
	    {
            try
            {
    		    // Get the list of possible gain values 
                m_GainList = (Array)HWServerConnection.ServerStateNode_Root.Instance.Camera.Format.GainList.Get();
		 
		        // Find out if we can actually use a slider to display all 
		        // possible values
                int iSize = m_GainList.Length;
                // The slider is used only when the gain list is empty. Any non-empty list switches
                // to the combo box.
                if (iSize < 1)
                {
                    m_GainSlider = true;
                }
		        else
		        {
                    m_GainSlider = false;
                }
                // The label is always shown. The slider and its text box are shown only in slider
                // mode, and the combo box only in combo mode.
                m_TrackBarGain.Visible = m_GainSlider;
                m_TextBoxGain.Visible  = m_GainSlider;
                m_LabelGain.Visible    = true;
                m_ComboBoxGain.Visible = !m_GainSlider;

		        // Find out in which range they are and set the tick frequence accordingly
                string sCameraName = (string)HWServerConnection.ServerStateNode_Root.Instance.Camera.CameraName.Get();
                // A camera name that exactly equals one of two model strings, or contains either
                // of two markers, sets integer-gain mode. That mode forces the scale factor to 1
                // and shows the text as a whole number.
                m_bTypeGainInt = sCameraName.Equals("Hamamatsu C9100-13");
                m_bTypeGainInt = m_bTypeGainInt || sCameraName.IndexOf("(ORCA-R2)") >= 0;
                m_bTypeGainInt = m_bTypeGainInt || sCameraName.IndexOf("EVOLVE") >= 0;
                m_bTypeGainInt = m_bTypeGainInt || sCameraName.Equals("Hamamatsu C9100-14");

                if (m_GainSlider)
                {
                    float fMinGainValue = (float)HWServerConnection.ServerStateNode_Root.Instance.Camera.GainValueMin.Get();
                    float fMaxGainValue = (float)HWServerConnection.ServerStateNode_Root.Instance.Camera.GainValueMax.Get();

                    // Unboxing with (uint) requires the server to return a boxed uint, or an
                    // InvalidCastException reaches the catch below. The cast to int then gives the
                    // index passed to GetChannelFromIndex. With no channel for it, the slider
                    // stays as it was.
                    int activeChannelNr = (int)(uint)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
                    HWServerConnection.ServerStateNode_CameraChannel chan = GetChannelFromIndex(activeChannelNr);
                    if (chan != null)
                    {
                        float fCurrentGainValue = (float)chan.GainValue.Get();
						
						// The smaller of the two limits decides the scale factor used to fit
						// fractional gains onto the integer slider.
						float fTempMix = (float) Math.Min(fMinGainValue, fMaxGainValue);

                        // Only a range with max strictly above min is laid out. An equal or
                        // inverted pair hides the slider, text box and label in the else branch.
                        if (fMaxGainValue > fMinGainValue)
                        {
                            // A span over 1 is scaled from its minimum, and a span of 1 or less
                            // keeps factor 1. Example: min 0.5, max 100 starts at factor 10, the
                            // loop raises it to 100 (0.5 * 100 = 50), and the slider runs
                            // 50..10000.
                            if (Math.Abs(fMaxGainValue - fMinGainValue) > 1.0f)
				            {				
                                float fTemp = fTempMix;
					           
			
                                // A non-negative minimum starts at factor 10, and a negative one
                                // at 0.1. A minimum of exactly 0 skips the loop and keeps factor
                                // 10.
                                if (fTemp >= 0.0) 
						            m_fGainFactor = 10.0f;
					            else
						            m_fGainFactor = 0.1f;

					            // The loop multiplies the factor first and then tests the rescaled
					            // minimum. It stops at the first factor where the minimum's size
					            // reaches 1.
					            while (Math.Abs(fTemp) < 1.0f && fTemp != 0.0f)
					            {
						            m_fGainFactor *= 10.0f;
						            fTemp = fTempMix * m_fGainFactor;
					            }
				            }
				            else
				            {
					            m_fGainFactor=1.0f;
				            }

				            // Integer-gain cameras override any factor chosen above, so their
				            // slider steps in raw gain units.
				            if (m_bTypeGainInt)
					            m_fGainFactor=1.0f;

                            // Convert.ToInt32 rounds to the nearest integer, ties going to even.
                            // With factor 100, a current gain of 1.234 becomes 123.
                            int tempMin = Convert.ToInt32(fMinGainValue * m_fGainFactor);
                            int tempMax = Convert.ToInt32(fMaxGainValue * m_fGainFactor);
                            int tempVal = Convert.ToInt32(fCurrentGainValue * m_fGainFactor);

                            m_TrackBarGain.Minimum = tempMin;
                            m_TrackBarGain.Maximum = tempMax;

                            int tempSize;

                            if (tempMax >= tempMin)
                            {
                                // The tick spacing is a tenth of the span, rounded half up.
                                // Example: span 47 gives 47 / 10 = 4 with remainder 7 ≥ 5, so 5. A
                                // span under 5 gives 0.
                                tempSize = (tempMax - tempMin) / 10;
                                if ((tempMax - tempMin) % 10 >= 5)
                                {
                                    tempSize++;
                                }			
                            }
                            else
                            {
                                tempSize = (tempMin - tempMax) / 10;
                                if ((tempMin - tempMax) % 10 >= 5)
                                {
                                    tempSize++;
                                }
                            }
                            // For integer-gain cameras with a span of 20 or less, the factor
                            // (always 1 here) becomes the tick spacing, so every unit gets a tick.
                            if (m_bTypeGainInt && ((tempMax - tempMin) <= 20))  
					            tempSize = (int) m_fGainFactor;
                            m_TrackBarGain.TickFrequency = tempSize;
                            m_TrackBarGain.Value = tempVal;

                            if (m_bTypeGainInt)
                            {
                                // The text box shows the raw gain, not the scaled slider value. In
                                // integer mode the cast to int drops the fraction, so 3.9 shows as
                                // 3.
                                m_TextBoxGain.Text = Convert.ToString((int)fCurrentGainValue);
                            }
                            else
                            {
                                m_TextBoxGain.Text = Convert.ToString(fCurrentGainValue);
                            }
                        }
                        else // looks funny but is necessary
                        {
                            m_TrackBarGain.Visible = false;
                            m_TextBoxGain.Visible = false;
                            m_LabelGain.Visible  = false;
                        }
                    }
                }
                else // Combo box
                {
        		    float fTemp=0.0f;
                    // Each gain value is added in list order as its float string. The unboxing
                    // cast requires the list to hold floats.
                    m_ComboBoxGain.Items.Clear();
                    for (int i = 0; i < m_GainList.Length; i++)
                    {
                        fTemp = (float)m_GainList.GetValue(i);
                        m_ComboBoxGain.Items.Add(fTemp.ToString());
                    }
                
                    // Unlike the slider path, this reads the camera-level GainValue, not the
                    // active channel's. The current value is matched to an item through its string
                    // form, so the strings must format the same way as the items added above.
                    fTemp = (float)HWServerConnection.ServerStateNode_Root.Instance.Camera.GainValue.Get();
                    m_ComboBoxGain.SelectedIndex = m_ComboBoxGain.FindString(fTemp.ToString());
                    // UpdateGainControls runs only on the combo path, after the selection is set.
                    UpdateGainControls();
                }
            }
		    catch (Exception e)
		    {
			    SoftwarePatterns.DebugSystem.Trace(e.ToString());
                Console.WriteLine("Exception :" + e.Message);
                RALVONOMessageBox.Show("Can't initialize gain.");
		    }
	    }


        /// <summary>
        /// The on-chip gain slider is always laid out in raw integer units, with no scale factor.
        /// Its visibility follows CanDoEMGainValue, and the CCD normal mode then decides whether it
        /// can be edited.
        /// </summary>
        protected void InitEMGainControls()
	    {
            try
            {
                bool bTemp = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoEMGainValue.Get();
                if (bTemp)
                {
                    // Both limits and the current value must come back as boxed uints for these
                    // casts to succeed.
                    int iEMGainMax = (int)(uint)HWServerConnection.ServerStateNode_Root.Instance.Camera.EMGainValueMax.Get();
                    int iEMGainMin = (int)(uint)HWServerConnection.ServerStateNode_Root.Instance.Camera.EMGainValueMin.Get();

                    int activeChannelNr = (int)(uint)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();			
                    HWServerConnection.ServerStateNode_CameraChannel chan = GetChannelFromIndex(activeChannelNr);
                    if (chan != null)
                    {
                        int iCurrentEMGainValue =(int)(uint) chan.EMGainValue.Get();

                        m_TrackBarEMGain.Minimum = iEMGainMin;
                        m_TrackBarEMGain.Maximum = iEMGainMax;
						
						int iSize;

                        if (iEMGainMax >= iEMGainMin)							
                        {
                            // The tick spacing is a tenth of the span, rounded half up. Example:
                            // limits 0..1000 give 100. An inverted pair uses the absolute span.
                            iSize = (iEMGainMax - iEMGainMin) / 10;
                            if ((iEMGainMax - iEMGainMin) % 10 >= 5)								
                                iSize ++;			
                        }
                        else
                        {
                            iSize = (iEMGainMin - iEMGainMax) / 10;
                            if ((iEMGainMin - iEMGainMax) % 10 >= 5)								
                                iSize ++;
                        }
                        m_TrackBarEMGain.TickFrequency = iSize;
                        m_TrackBarEMGain.Value = iCurrentEMGainValue;
                        m_TextBoxEMGain.Text = iCurrentEMGainValue.ToString();
                    }
                }
                // Chained assignment sets Visible and Enabled to the same flag for the label,
                // slider and text box. This runs whether or not a channel was found.
                m_LabelEMGain.Enabled    = m_LabelEMGain.Visible    = bTemp;
                m_TrackBarEMGain.Enabled = m_TrackBarEMGain.Visible = bTemp;
                m_TextBoxEMGain.Enabled  = m_TextBoxEMGain.Visible  = bTemp;

                // This must come after the lines above: it overrides the Enabled state just set on
                // the slider and text box when the camera supports CCD normal mode.
                bTemp = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoCCDnormalMode.Get();
                if (bTemp)
                {
                    bool bCCDnormalMode = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.CCDnormalMode.Get();
                    // In CCD normal mode the on-chip gain can't be edited. Passing the same flag
                    // to both scan-dependent enablers keeps them in step with the direct Enabled
                    // settings.
                    m_TrackBarEMGain.Enabled = !bCCDnormalMode;
                    m_TextBoxEMGain.Enabled = !bCCDnormalMode;
                    m_TrackBarEMGainScanDependentEnabler.SetAdditionalEnableState (!bCCDnormalMode); 
                    m_TextBoxEMGainScanDependentEnabler.SetAdditionalEnableState (!bCCDnormalMode);

                }
                else
                {
                    // Without CCD normal mode support, the enablers get true, so this check places
                    // no limit on the controls.
                    m_TrackBarEMGainScanDependentEnabler.SetAdditionalEnableState (true); 
                    m_TextBoxEMGainScanDependentEnabler.SetAdditionalEnableState (true);               
                }
            }
			catch (Exception e)
			{
				SoftwarePatterns.DebugSystem.Trace(e.ToString());
                Console.WriteLine("Exception :" + e.Message);
                RALVONOMessageBox.Show("Can't initialize on chip gain.");
			}
	    }

        /// <summary>
        /// Intensity support gates the whole section. With it, the slider range, ticks, value,
        /// light-mode toolbar state and the three labels under the slider are set from the active
        /// channel. FREE illumination support can disable the controls again at the end.
        /// </summary>
        protected void InitIntensityControls()
        {
            try
            {
                bool bCanDo = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.CanDoIntensity.Get();
                if (bCanDo)
                {
                    int activeChannelNr = (int)(uint)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
                    HWServerConnection.ServerStateNode_CameraChannel chan = GetChannelFromIndex(activeChannelNr);

                    if (chan != null)
                    {
                        // The intensity, its limits and the mode must unbox as int. The mode int
                        // is then cast to the light-mode enum used for the toolbar and labels.
                        int iCurVal = (int)chan.Intensity.Get();
                        int imin = (int)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.IntensityMin.Get();
                        int imax = (int)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.IntensityMax.Get();
                        BRABETIX.EMicroscopeLightModes eMode = (EMicroscopeLightModes)(int)chan.IntensityMode.Get();

                        m_TrackBarIntensity.Minimum = imin;
                        m_TrackBarIntensity.Maximum = imax;

                        m_TrackBarIntensity.Minimum = imin;
                        int iSize;

                        if (imax >= imin)                        
                        {                        
                            // The tick spacing is a tenth of the span, rounded half up. Example:
                            // intensity 0..255 gives 25 remainder 5, so 26.
                            iSize = (imax - imin) / 10;
                            if ((imax - imin) % 10 >= 5)
                                iSize++;		
                        }
                        else
                        {
                            iSize = (imin - imax) / 10;
                            if ((imin - imax) % 10 >= 5)
                                iSize ++;
                        }
                        m_TrackBarIntensity.TickFrequency = iSize;
				
                        m_TrackBarIntensity.ValueWithoutEvent = iCurVal;
                        m_TextBoxIntensity.Text = iCurVal.ToString();
                        // The toolbar Tag of each button must hold a light-mode enum value, or the
                        // cast throws into the catch. Exactly the buttons whose Tag equals the
                        // current mode end up checked.
                        foreach (VelmeTro.SubControls.ToolBarBtn tb in m_ToolBarIntensity.Buttons)
                        {
                            // state is true when both values are equal
                            tb.CheckState = ((EMicroscopeLightModes)tb.Tag == eMode);
                        }

                        // Every styling flag and label is reset to plain before the mode branch.
                        // This way, switching away from a styled mode leaves no old gradient,
                        // letters or colours behind.
                        m_TrackBarIntensity.CenterMark = false;
                        m_TrackBarIntensity.ColorFiller = false;
                        m_TrackBarIntensity.UseGradientFillColoring = false;

                        m_LabelIntensityA.Text = "";
                        m_LabelIntensityA.BackColor = System.Drawing.Color.Transparent;
                        m_LabelIntensityA.ForeColor = System.Drawing.Color.Black;
                        m_LabelIntensityB.Text = "";
                        m_LabelIntensityB.BackColor = System.Drawing.Color.Transparent;
                        m_LabelIntensityB.ForeColor = System.Drawing.Color.Black;
                        m_LabelIntensityC.Text = "";
                        m_LabelIntensityC.BackColor = System.Drawing.Color.Transparent;
                        m_LabelIntensityC.ForeColor = System.Drawing.Color.Black;

                        if (eMode == EMicroscopeLightModes.PMT)
                        {
                            // This mode adds a centre mark and a green-to-red gradient fill, and
                            // the outer labels show the numeric limits.
                            m_TrackBarIntensity.CenterMark = true;
                            m_TrackBarIntensity.ColorFiller = true;
                            m_TrackBarIntensity.UseGradientFillColoring = true;

                            m_TrackBarIntensity.GradientFillColor_1 = Color.FromArgb(0,192,0);
                            m_TrackBarIntensity.GradientFillColor_2 = Color.Red;
                            m_LabelIntensityA.Text = imin.ToString();
                            m_LabelIntensityC.Text = imax.ToString();
                        }
                        else if (eMode == EMicroscopeLightModes.ChameleonDLS)
                        {
                            // In this mode the three labels become B, G and R in white on blue,
                            // green and red, in place of the numeric limits.
                            m_LabelIntensityA.Text = "B";
                            m_LabelIntensityA.BackColor = System.Drawing.Color.Blue; 
                            m_LabelIntensityA.ForeColor = System.Drawing.Color.White; 

                            m_LabelIntensityB.Text = "G";
                            m_LabelIntensityB.ForeColor = System.Drawing.Color.White;
                            m_LabelIntensityB.BackColor = System.Drawing.Color.Green; 

                            m_LabelIntensityC.Text = "R";
                            m_LabelIntensityC.ForeColor = System.Drawing.Color.White; 
                            m_LabelIntensityC.BackColor = System.Drawing.Color.Red; 
                        }
                        else
                        {
                            // For any other mode, only the outer labels show the limits and the
                            // middle label stays empty.
                            m_LabelIntensityA.Text = imin.ToString();
                            m_LabelIntensityC.Text = imax.ToString();
                        }
                    }
                    else
                        EnableIntensityControls(bCanDo); // simple disable !
                    UpdateStateOfExtendedIntensity();
                }

                else
                    EnableIntensityControls(bCanDo); // simple disable !

                // This runs after both branches above. When FREE illumination is supported, the
                // controls are re-enabled only if intensity is possible and CanDoFREEIllumination
                // is false. Otherwise the earlier state stays.
                bool bIsFREEIlluminationSupported = HWServerConnection.ServerStateNode_Root.Instance.Camera.IsFREEIlluminationSupported.Value;
                bool bEnableIlluminationControls = HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoFREEIllumination.Value;
                if (bIsFREEIlluminationSupported)
                    EnableIntensityControls(bCanDo && (bEnableIlluminationControls == false));
            }
			catch (Exception e)
			{
				SoftwarePatterns.DebugSystem.Trace(e.ToString());
                Console.WriteLine("Exception :" + e.Message);
                RALVONOMessageBox.Show("Can't initialize intensity.");
			}
        }
        /// <summary>
        /// This sets Enabled and Visible on the intensity controls from one flag. The toolbar's
        /// Visible and the middle/outer labels' Enabled are not touched.
        /// </summary>
        private void EnableIntensityControls(bool bCanDo)
        {
            m_ToolBarIntensity.Enabled   = bCanDo;
            m_LabelIntensity.Enabled     = bCanDo;
            m_TrackBarIntensity.Enabled  = bCanDo;
            m_TextBoxIntensity.Enabled   = bCanDo;
            m_LabelIntensityUnit.Enabled = bCanDo;

            m_LabelIntensity.Visible     = bCanDo;
            m_TrackBarIntensity.Visible  = bCanDo;
            m_TextBoxIntensity.Visible   = bCanDo;
            m_LabelIntensityUnit.Visible = bCanDo;
            m_LabelIntensityA.Visible = bCanDo;
            m_LabelIntensityB.Visible = bCanDo;
            m_LabelIntensityC.Visible = bCanDo;
        }

        /// <summary>
        /// When zoom is unsupported or no channel is found, nothing is changed, so the zoom
        /// controls keep their designer state.
        /// </summary>
        protected void InitZoomControls() // zoom
        {
            try
            {
                // ask if we can do zoom
                // if yes
                //   calculate size parameters for track bar
                //   set actual values from dm

                bool bCanDo = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.CanDoZoom.Get();
                if (bCanDo)
                {
                    int activeChannelNr = (int)(uint)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
                    HWServerConnection.ServerStateNode_CameraChannel chan = GetChannelFromIndex(activeChannelNr);
                    if (chan != null)
                    {
                        double ZoomCurVal = (double)chan.MicMotorZoom.Get();

                        // Zoom limits are doubles scaled by 1000 and truncated, so the integer
                        // slider keeps three decimals. Example: 0.75..4.0 becomes 750..4000.
                        int minVal = (int)((double)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ZoomMin.Get() * 1000d);
                        int maxVal = (int)((double)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ZoomMax.Get() * 1000d);

                        m_TrackbarZoom.Maximum = (int)maxVal;
                        m_TrackbarZoom.Minimum = (int)minVal;
                        int iSize = 0;

                        if (maxVal >= minVal)
                        {
                            iSize = (maxVal - minVal) / 10;
                            if (((maxVal - minVal) % 10) >= 5)
                                iSize++;
                        }
                        else
                        {
                            iSize = (minVal - maxVal) / 10;
                            if (((minVal - maxVal) % 10) >= 5)
                                iSize ++;
                        }

                        // The tick spacing is a tenth of the scaled span, rounded half up.
                        // Example: 750..4000 gives 3250 / 10 = 325.
                        m_TrackbarZoom.TickFrequency = iSize;
                        // The current zoom uses the same ×1000 scale, so 1.25 becomes slider value
                        // 1250. The unscaled value goes to the slider's Text.
                        m_TrackbarZoom.ValueWithoutEvent = (int)(ZoomCurVal * 1000d);
                        m_TrackbarZoom.Text = ZoomCurVal.ToString();
                    }
                }
            }
			catch (Exception e)
			{
				SoftwarePatterns.DebugSystem.Trace(e.ToString());
                Console.WriteLine("Exception :" + e.Message);
                RALVONOMessageBox.Show("Can't initialize Zoom.");
			}
        }


        /// <summary>
        /// Colour saturation controls are shown only when the camera can do colour and its format
        /// reports colour. They are enabled only for a non-empty saturation range. Saturation is
        /// scaled to integers through m_fColorFactor.
        /// </summary>
        protected void InitColorControls()
        {
            try
            {
                bool bColour = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoColour.Get();
                if (bColour)
                {
                    bool bGrey = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.Format.IsColor.Get();
                    // Despite its name, bGrey holds the format's IsColor flag. True shows the
                    // saturation controls, and false hides them.
                    if (bGrey)
                    {
                        m_TrackBarColor.Visible = true;
                        m_LabelColor.Visible = true;
                        m_TextBoxColor.Visible = true;

                        float fMinColorSaturation = (float)HWServerConnection.ServerStateNode_Root.Instance.Camera.ColorSatValueMin.Get();
                        float fMaxColorSaturation = (float)HWServerConnection.ServerStateNode_Root.Instance.Camera.ColorSatValueMax.Get();
                        float fCurrentColorSaturationValue = (float)HWServerConnection.ServerStateNode_Root.Instance.Camera.ColorSatValue.Get();


                        float fTempMix = Math.Min(fMinColorSaturation, fMaxColorSaturation);
                        float fTempMax = Math.Abs(fMaxColorSaturation - fMinColorSaturation);

                        // IsColor is read again here, so the controls are enabled only if the
                        // format still reports colour and min and max differ.
                        if (fTempMax > 0 && (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.Format.IsColor.Get())
                        {
                            float fTemp = fTempMix;
                            // This factor starts at 1, not at 10 as for gain. Example: min 0.5
                            // goes to 10 in the loop, giving a slider minimum of 5.
                            if (fTemp >= 0.0)
                                m_fColorFactor = 1.0f;
                            else
                                m_fColorFactor = 0.1f;

                            if (fTemp != 0.0)
                            {
                                while ((fTemp < 1.0f) && (fTemp != 0.0))
                                {
                                    m_fColorFactor *= 10.0f;
                                    fTemp = fTempMix * m_fColorFactor;
                                }
                            }
                            else
                                m_fColorFactor = 100.0f / fTempMax;

                            int tempMin = Convert.ToInt32(fMinColorSaturation * m_fColorFactor);
                            int tempMax = Convert.ToInt32(fMaxColorSaturation * m_fColorFactor);
                            int tempVal = Convert.ToInt32(fCurrentColorSaturationValue * m_fColorFactor);

                            m_TrackBarColor.Minimum = tempMin;
                            m_TrackBarColor.Maximum = tempMax;

                            int tempSize;
                            if (tempMax >= tempMin)
                            {
                                // The tick spacing is a tenth of the scaled span, rounded half up.
                                // Example: 0..100 gives 10.
                                tempSize = (tempMax - tempMin) / 10;
                                if ((tempMax - tempMin) % 10 >= 5)
                                {
                                    tempSize++;
                                }
                            }
                            else
                            {
                                tempSize = (tempMin - tempMax) / 10;
                                if ((tempMin - tempMax) % 10 >= 5)
                                {
                                    tempSize++;
                                }
                            }
                            m_TrackBarColor.TickFrequency = tempSize;
                            m_TrackBarColor.Value = tempVal;
                            // The text box shows the scaled slider value, not the raw saturation.
                            // A factor of 50 shows 1.0 as 50.
                            m_TextBoxColor.Text = Convert.ToString(tempVal);

                            m_TrackBarColor.Enabled = true;
                            m_LabelColor.Enabled = true;
                            m_TextBoxColor.Enabled = true;
                        }
                        else
                        {
                            m_TrackBarColor.Enabled = false;
                            m_LabelColor.Enabled = false;
                            m_TextBoxColor.Enabled = false;
                        }
                    }
                    else
                    {
                        m_TrackBarColor.Visible = false;
                        m_LabelColor.Visible = false;
                        m_TextBoxColor.Visible = false;
                    }
                }
                else
                {
                    m_TrackBarColor.Visible = false;
                    m_LabelColor.Visible = false;
                    m_TextBoxColor.Visible = false;
                }
            }
			catch (Exception e)
			{
				SoftwarePatterns.DebugSystem.Trace(e.ToString());
                Console.WriteLine("Exception :" + e.Message);
                RALVONOMessageBox.Show("Can't initialize color saturation.");
			}
        }


        /// <summary>
        /// Brightness is shown in raw integer units with no scale factor. The label, slider and
        /// text box are visible only while auto exposure is on. They are still set up when it is
        /// off.
        /// </summary>
        protected void InitBrightnessControls()
        {
            try
            {
                int iBrightnessMin = (int)HWServerConnection.ServerStateNode_Root.Instance.Camera.BrightnessMin.Get();
                int iBrightnessMax = (int)HWServerConnection.ServerStateNode_Root.Instance.Camera.BrightnessMax.Get();
                int iBrightness = (int)HWServerConnection.ServerStateNode_Root.Instance.Camera.Brightness.Get();
                bool bIsAutoExposure = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.IsAutoExposure.Get(); 
                m_TrackBarBrightness.Minimum = iBrightnessMin;
                m_TrackBarBrightness.Maximum = iBrightnessMax;

                int iSize=0;

                if (iBrightnessMax >= iBrightnessMin)
                {
                    // The tick spacing is a tenth of the span, rounded half up. Example:
                    // brightness -100..100 gives 20.
                    iSize = (iBrightnessMax - iBrightnessMin) / 10;
                    if ((iBrightnessMax - iBrightnessMin) % 10 >= 5)
                    {
                        iSize++;
                    }
                }
                else
                {
                    iSize = (iBrightnessMin - iBrightnessMax) / 10;
                    if ((iBrightnessMin - iBrightnessMax) % 10 >= 5)
                    {
                        iSize++;
                    }
                }
                m_TrackBarBrightness.TickFrequency = iSize;
                m_TrackBarBrightness.Value = iBrightness;
                m_TextBoxBrightness.Text = Convert.ToString(iBrightness);

                m_LabelBrightness.Visible    = bIsAutoExposure;
                m_TrackBarBrightness.Visible = bIsAutoExposure;
                m_TextBoxBrightness.Visible  = bIsAutoExposure;
            }
            catch (Exception e)
            {
                SoftwarePatterns.DebugSystem.Trace(e.ToString());
                Console.WriteLine("Exception :" + e.Message);
                RALVONOMessageBox.Show("Can't initialize brightness.");
            }
        }

        /// <summary>
        /// Unlike the other Init methods, this has no try/catch, so a failed read reaches the
        /// caller. A new ScanDependentEnabler replaces the field on every call.
        /// </summary>
        protected void InitOverlapModeControls()
        {
            bool bSupported = HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoSynchronuosReadOut.Value;
            enablerOverlap = new ScanDependentEnabler(m_CheckBoxOverlapMode);
            m_CheckBoxOverlapMode.Visible = bSupported;
            // Overlap state is read and UpdateOverlapControls is called only when synchronous
            // readout is supported. Otherwise the two flags keep their previous values.
            if (bSupported == true)
            {
                m_bOverlapModeActive = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.OverlapModeActive.Get();
                m_bCanDoOverlapMode = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoOverlapMode.Get();
                UpdateOverlapControls();
            }
        }

        /// <summary>
        /// One multi-thumb slider shows gamma (scaled inner range), black and white (raw outer
        /// ranges) together. Their percentage and value labels are set beside it, and all of these
        /// are hidden when the gamma range is empty or inverted.
        /// </summary>
        protected void InitGammaControls()
        {
            try
            {
                float fMinGammaValue = (float)HWServerConnection.ServerStateNode_Root.Instance.Camera.GammaMin.Get();
                float fMaxGammaValue = (float)HWServerConnection.ServerStateNode_Root.Instance.Camera.GammaMax.Get();
                float fCurrentGammaValue = (float)HWServerConnection.ServerStateNode_Root.Instance.Camera.Gamma.Get();

                float fTempMin = Math.Min(fMinGammaValue, fMaxGammaValue);

                if (fMaxGammaValue > fMinGammaValue)
                {
                    float fTemp = fTempMin;

                    // Gamma starts at factor 1 for a non-negative minimum and at 0.1 for a
                    // negative one. A minimum of 0 keeps factor 1.
                    if (fTemp >= 0.0)
                        m_fGammaFactor = 1.0f;
                    else
                        m_fGammaFactor = 0.1f;

                    // Unlike gain, the loop tests the scaled value, so the factor stops at the
                    // first power of ten that brings the size of the minimum to 1 or more. Example:
                    // min 0.45 goes from factor 1 to 10, giving 4.5, which rounds to 5 on the slider.
                    while (Math.Abs(fTemp * m_fGammaFactor) < 1.0f && fTemp != 0.0f)
                        m_fGammaFactor *= 10.0f;

                    int tempMin = Convert.ToInt32(fMinGammaValue * m_fGammaFactor);
                    int tempMax = Convert.ToInt32(fMaxGammaValue * m_fGammaFactor);
                    int tempVal = Convert.ToInt32(fCurrentGammaValue * m_fGammaFactor);

                    // Gamma goes to the inner range and Value2. Black uses outer range 1 and
                    // Value1, and white uses outer range 2 and Value3, all unboxed from uint.
                    m_MultipleTrackBarGamma.InnerMax = tempMax;
                    m_MultipleTrackBarGamma.InnerMin = tempMin;
                    m_MultipleTrackBarGamma.Value2 = tempVal;
                    m_MultipleTrackBarGamma.OuterMax1 = (int)(uint)HWServerConnection.ServerStateNode_Root.Instance.Camera.BlackValueMax.Get();
                    m_MultipleTrackBarGamma.OuterMin1 = (int)(uint)HWServerConnection.ServerStateNode_Root.Instance.Camera.BlackValueMin.Get();
                    m_MultipleTrackBarGamma.Value1 = (int)(uint)HWServerConnection.ServerStateNode_Root.Instance.Camera.BlackValue.Get();
                    m_MultipleTrackBarGamma.OuterMax2 = (int)(uint)HWServerConnection.ServerStateNode_Root.Instance.Camera.WhiteValueMax.Get();
                    m_MultipleTrackBarGamma.OuterMin2 = (int)(uint)HWServerConnection.ServerStateNode_Root.Instance.Camera.WhiteValueMin.Get();
                    m_MultipleTrackBarGamma.Value3 = (int)(uint)HWServerConnection.ServerStateNode_Root.Instance.Camera.WhiteValue.Get();

                    // The percentage divides the raw value by the span without subtracting the
                    // minimum. Example: black 128 over 0..255 gives 100 * 128 / 255 = 50.2 %.
                    // Equal outer limits divide by zero and give infinity or NaN rather than
                    // throwing.
                    double txtBlack = 100 * m_MultipleTrackBarGamma.Value1 / (double)(m_MultipleTrackBarGamma.OuterMax1 - m_MultipleTrackBarGamma.OuterMin1);
                    double txtWhite = 100 * m_MultipleTrackBarGamma.Value3 / (double)(m_MultipleTrackBarGamma.OuterMax2 - m_MultipleTrackBarGamma.OuterMin2);

                    m_LabelBlack.Text = Math.Round(txtBlack, 1).ToString() + " %";
                    m_LabelWhite.Text = Math.Round(txtWhite, 1).ToString() + " %";
                    // The gamma label shows the unscaled current gamma.
                    m_LabelGamma.Text = Convert.ToString(fCurrentGammaValue);
                }
                else
                {
                    m_MultipleTrackBarGamma.Visible = false;
                    m_LabelBlack.Visible = false;
                    m_LabelWhite.Visible = false;
                    m_LabelGamma.Visible = false;
                }
            }
            catch (Exception e)
            {
                SoftwarePatterns.DebugSystem.Trace(e.ToString());
                Console.WriteLine("Exception :" + e.Message);
                RALVONOMessageBox.Show("Can't initialize gamma, black, white.");
            }
        }
	
	    /// <summary>
	    /// The combo box is set to the index of the binning list entry equal to the camera's
	    /// binning. If several match, the last wins, and if none match, the selection stays
	    /// unchanged. UpdateValues runs afterwards in every case.
	    /// </summary>
	    protected void UpdateBinningControls()
	    {
            int eBinning = (int)HWServerConnection.ServerStateNode_Root.Instance.Camera.Format.Binning.Get();
            for (int i = 0; i < m_BinningList.Length; i++)
            {
                if ((int)m_BinningList.GetValue(i) == eBinning)
                {
                    m_ComboBoxBinning.SelectedIndexWithoutEvent = i;
                }
            }
            UpdateValues();
        }
		

        protected void UpdateExposureControls()
        {
            // The same-exposure setting and the active channel's index and time decide which
            // exposure index drives the slider and text.
            bool bSameExposureTime = HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.IsSameExposureTimeForAllChannelsActive.Value;
            int activeChannelNr = (int)(uint)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
            HWServerConnection.ServerStateNode_CameraChannel chan = GetChannelFromIndex(activeChannelNr);
            if (chan != null)
            {
                uint unExposureTimeIndex = (uint)chan.ExposureTimeIndex.Get();
                float fExposureTime = (float)chan.ExposureTime.Get();

                VelmeTro.SubControls.ToolBarBtn sameExposureBtn = GetButton("SameExposure");
                if (sameExposureBtn != null)
                {
                    // An active channel index of 3000 disables and unchecks the same-exposure
                    // button. That channel then always uses its own exposure index, even when same
                    // exposure is on.
                    if (activeChannelNr != 3000)
                    {
                        sameExposureBtn.Enabled = true;
                        sameExposureBtn.CheckState = bSameExposureTime;
                    }
                    else
                    {
                        sameExposureBtn.Enabled = false;
                        sameExposureBtn.CheckState = false;
                    }
                }
                if (bSameExposureTime && (activeChannelNr != 3000))
                {
                    // With same exposure on, the shared index replaces the channel's own index for
                    // both the slider and the text. SetExposureText then gets the index, not a
                    // time.
                    unExposureTimeIndex = (uint)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.SameExposureTimeIndex.Get();
                    m_TrackBarExposure.ValueWithoutEvent = (int)unExposureTimeIndex;
                    SetExposureText(unExposureTimeIndex);
                }
                else
                {
                    // Otherwise the text is set from the channel's exposure time, and the slider
                    // from its own index. Nothing here runs, UpdateValues included, when no
                    // channel matches the active index.
                    SetExposureText(fExposureTime);
                    m_TrackBarExposure.ValueWithoutEvent = (int)unExposureTimeIndex;
                }
                UpdateValues();
            }
        }
    }
}
