/*
 * Builds the controls of an image-settings panel and fills several of them from the camera state
 * that ServerStateNode_Root.Instance exposes. The Create methods make the light-mode toolbar and
 * the zoom, intensity, color, brightness, gamma and overlap controls, wire each one to its event
 * handler, and add most of them to the panel. The zoom, intensity, color and brightness inputs are
 * also added to m_ScanObserverdControlList, which all these methods share. The Init methods read
 * lists and current values from the server and put them into the binning dropdown, the exposure
 * track bar and buttons, and the fluorochrome dropdown. The Init methods use controls that these
 * Create methods do not make, so those controls must exist before any Init method runs.
 */
#region using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Data;
using System.Windows.Forms;
using System.Diagnostics;

using VelmeTro.GUI;
using VelmeTro.General;
using VelmeTro.SubControls;

using BRABETIX;
using HWServerConnection;
using SoftwarePatterns;

//local using

using ResLibrary;

#endregion

namespace LASLife.Modules
{
	/// <summary>
	/// 	ModuleImageWF class.
	/// </summary>
    public partial class ModuleImageWF : LMSControlPanel
    {
		#region Protected Methods (Creation)

        /// <summary>
        /// Creates the light-mode, zoom and intensity controls, reading their ranges from the
        /// camera channel list when the method runs, so that list must be readable at this point.
        /// </summary>
        protected void CreateIntensityControls()
        {
            // Read once here; the only thing it changes is whether the first light-mode button is
            // labelled FFIM or FIM.
            bool canFastIntensityFilter = (bool)ServerStateNode_Root.Instance.Camera.CanDoFastIntensityFilter.Get();
            this.m_LabelLightMode = new LMSLabel();
            this.m_LabelLightMode.Name = "m_LabelLightMode";
            this.m_LabelLightMode.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            this.m_LabelLightMode.TextAlign = ContentAlignment.MiddleLeft;
            this.m_LabelLightMode.Text = ResObj.Instance.GetString("ID_ModuleImageWF_LightMode");

            m_LabelZoom = new LMSLabel();
            this.m_LabelZoom.Name = "ZoomLabel";
            this.m_LabelZoom.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            this.m_LabelZoom.TextAlign = ContentAlignment.MiddleLeft;
            this.m_LabelZoom.Text = "Zoom:";
            m_TrackbarZoom = new RALVONOTrackBar();
            this.m_TrackbarZoom.Name = "m_TrackbarZoom";
            this.m_TrackbarZoom.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            // The zoom handler is attached to MouseUp rather than to a value event, so a drag with
            // the mouse reaches it once, when the button is released.
            this.m_TrackbarZoom.MouseUp += new MouseEventHandler(m_TrackbarZoom_ValueChanged);
            // Zoom limits are scaled by 1000 so the integer track bar can hold fractional zoom,
            // e.g. ZoomMin 0.5 and ZoomMax 4.0 give 500 to 4000; the cast truncates, so 1.2345
            // becomes 1234.
            this.m_TrackbarZoom.Minimum = (int)((double)ServerStateNode_Root.Instance.Camera.ChannelList.ZoomMin.Get() * 1000.0);
            this.m_TrackbarZoom.Maximum = (int)((double)ServerStateNode_Root.Instance.Camera.ChannelList.ZoomMax.Get() * 1000.0);
            // On the scale of 1000 units per zoom step, a SmallChange of 100 is a step of 0.1 in
            // zoom.
            this.m_TrackbarZoom.SmallChange = 100;
            m_TextBoxZoom = new RALVONOTextBox();
            this.m_TextBoxZoom.Name = "m_TextBoxZoom";
            this.m_TextBoxZoom.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            this.m_TextBoxZoom.TextAlign = HorizontalAlignment.Right;
            // With AutoSubmit off, typed zoom values reach the panel only through the
            // TextSubmitted handler attached below.
            this.m_TextBoxZoom.AutoSubmit = false;
            this.m_TextBoxZoom.TextSubmitted += new EventHandler(m_TextBoxZoom_TextSubmitted);
            // Zoom, intensity, color and brightness inputs are added to this shared list; the
            // gamma track bar and the overlap checkbox are not.
            m_ScanObserverdControlList.Add(m_TrackbarZoom);
            m_ScanObserverdControlList.Add(m_TextBoxZoom);

            // A single ToolTip serves all three light-mode buttons and is switched on only after
            // every tip is set.
            ToolTip tooltip = new ToolTip();

            {     
                ToolBarBtn btnFIM = new ToolBarBtn();
                ToolBarBtn btnTransmitted = new ToolBarBtn();
                ToolBarBtn btnEpifluorescence = new ToolBarBtn();
				//
                // toolBarIntensity
				//
                m_ToolBarIntensity = new LMSToolBar();
                this.m_ToolBarIntensity.Name = "m_ToolBarIntensity";
                this.m_ToolBarIntensity.ButtonSize = ToolBarBtnSize.Medium;
                this.m_ToolBarIntensity.Buttons.AddRange(new ToolBarBtn[] {btnFIM, btnTransmitted, btnEpifluorescence});
                this.m_ToolBarIntensity.Controls.AddRange(new ToolBarBtn[] {btnFIM, btnTransmitted, btnEpifluorescence});
                this.m_ToolBarIntensity.Font = FontHelper.GetUnivers57Font(6.0F, FontStyle.Bold);
                this.m_ToolBarIntensity.Location = new System.Drawing.Point(150, 25);
                this.m_ToolBarIntensity.Size = new System.Drawing.Size(150, 24);
                // Three columns in one row place the three light-mode buttons side by side.
                this.m_ToolBarIntensity.Columns = 3;
                this.m_ToolBarIntensity.Rows = 1;
                // This later assignment is the size that stays in effect, replacing the Medium set
                // a few lines above.
                this.m_ToolBarIntensity.ButtonSize = ToolBarBtnSize.Small;
                this.enablerIntensity = new ScanDependentEnabler(m_ToolBarIntensity);
                this.enablerIntensity.Continuous = false;
                // All three buttons raise this one ButtonClick handler; each carries its light
                // mode in Tag and its position, 0 to 2, in Index.
                this.m_ToolBarIntensity.ButtonClick += new EventHandler(this.m_ToolBarIntensity_ButtonClick);
               
				//
                // btnFIM
				//
                btnFIM.Style = ToolBarBtnStyle.PushButton2;
                btnFIM.Font = FontHelper.GetUnivers57Font(6.0F, FontStyle.Regular);

				// The label depends on the camera's fast-filter capability, but the Tag stays
				// eIL_FIM in both cases.
				if (canFastIntensityFilter)
                    btnFIM.Text = "FFIM";
                else
	                btnFIM.Text = "FIM";
				
                btnFIM.BtnSize = ToolBarBtnSize.Small;
                btnFIM.Index = 0;
                // Every light-mode button starts unchecked and enabled, so no mode is shown as
                // selected when the controls are created.
                btnFIM.CheckState = false;
                btnFIM.Enabled = true;
                btnFIM.Tag = EMicroscopeLightModes.eIL_FIM;
                tooltip.SetToolTip(btnFIM, ResObj.Instance.GetString("ID_ToolTip_LightModeFIM"));

				//
                // btnTransmitted
				//
                btnTransmitted.Style = ToolBarBtnStyle.PushButton2;
                btnTransmitted.Font = FontHelper.GetUnivers57Font(6.0F, FontStyle.Regular);
                btnTransmitted.Text = "IFW";
                btnTransmitted.BtnSize = ToolBarBtnSize.Small;
                btnTransmitted.Index = 1;
                btnTransmitted.CheckState = false;
                btnTransmitted.Enabled = true;
                btnTransmitted.Tag = EMicroscopeLightModes.eIL_IFW;
                tooltip.SetToolTip(btnTransmitted, ResObj.Instance.GetString("ID_ToolTip_LightModeIFW"));

				//
                // btnEpifluorescence
				//
                btnEpifluorescence.Style = ToolBarBtnStyle.PushButton2;
                btnEpifluorescence.Font = FontHelper.GetUnivers57Font(6.0F, FontStyle.Regular);
                btnEpifluorescence.Text = "EXM";
                btnEpifluorescence.BtnSize = ToolBarBtnSize.Small;
                btnEpifluorescence.Index = 2;
                btnEpifluorescence.CheckState = false;
                btnEpifluorescence.Enabled = true;
                btnEpifluorescence.Tag = EMicroscopeLightModes.eIL_XMAN;
                tooltip.SetToolTip(btnEpifluorescence, ResObj.Instance.GetString("ID_ToolTip_LightModeXMAN"));

                tooltip.Active = true;
            }

            m_LabelIntensity = new LMSLabel();
            this.m_LabelIntensity.Name = "m_LabelIntensity";
            this.m_LabelIntensity.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            this.m_LabelIntensity.TextAlign = ContentAlignment.MiddleLeft;
            this.m_LabelIntensity.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleImageWF_Intensity");

            m_TrackBarIntensity = new RALVONOTrackBar();
            this.m_TrackBarIntensity.Name = "m_TrackBarIntensity";
            this.m_TrackBarIntensity.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            // Unlike zoom, the intensity handler is attached to ValueChanged and therefore runs on
            // every value change, including each step of a drag.
            this.m_TrackBarIntensity.ValueChanged += new EventHandler(m_TrackBarIntensity_ValueChanged);
            // Intensity limits are used as they come from the server, only cast to int, with no
            // scaling as there is for zoom.
            this.m_TrackBarIntensity.Minimum = (int)ServerStateNode_Root.Instance.Camera.ChannelList.IntensityMin.Get();
            this.m_TrackBarIntensity.Maximum = (int)ServerStateNode_Root.Instance.Camera.ChannelList.IntensityMax.Get();

            m_TextBoxIntensity = new RALVONOTextBox();
            this.m_TextBoxIntensity.Name = "m_TextBoxIntensity";
            this.m_TextBoxIntensity.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            this.m_TextBoxIntensity.TextAlign = HorizontalAlignment.Right;
            this.m_TextBoxIntensity.AutoSubmit = false;
            this.m_TextBoxIntensity.TextSubmitted += new EventHandler(m_TextBoxIntensity_TextSubmitted);

            m_LabelIntensityUnit = new LMSLabel();
            this.m_LabelIntensityUnit.Name = "m_LabelIntensityUnit";
            this.m_LabelIntensityUnit.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            this.m_LabelIntensityUnit.TextAlign = ContentAlignment.MiddleLeft;
            // The unit label and the A, B and C labels start with empty text; A, B and C are
            // aligned left, center and right respectively.
            this.m_LabelIntensityUnit.Text = ""; 

            m_LabelIntensityA = new LMSLabel();
            this.m_LabelIntensityA.Name = "m_LabelIntensityA";
            this.m_LabelIntensityA.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            this.m_LabelIntensityA.TextAlign = ContentAlignment.MiddleLeft;
            this.m_LabelIntensityA.Text = ""; 
            
            m_LabelIntensityB = new LMSLabel();
            this.m_LabelIntensityB.Name = "m_LabelIntensityB";
            this.m_LabelIntensityB.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            this.m_LabelIntensityB.TextAlign = ContentAlignment.MiddleCenter;
            this.m_LabelIntensityB.Text = ""; 
            
            m_LabelIntensityC = new LMSLabel();
            this.m_LabelIntensityC.Name = "m_LabelIntensityC";
            this.m_LabelIntensityC.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            this.m_LabelIntensityC.TextAlign = ContentAlignment.MiddleRight;
            this.m_LabelIntensityC.Text = ""; 

            //
            // Add Controls
            //
            this.Controls.Add(this.m_LabelLightMode);

            {
				this.Controls.Add(this.m_ToolBarIntensity);
            }

            this.Controls.Add(this.m_LabelZoom);
            this.Controls.Add(this.m_TextBoxZoom);
            this.Controls.Add(this.m_TrackbarZoom);

            this.Controls.Add(this.m_LabelIntensity);
            this.Controls.Add(this.m_TrackBarIntensity);
            this.Controls.Add(this.m_TextBoxIntensity);
            this.Controls.Add(this.m_LabelIntensityUnit);
            this.Controls.Add(this.m_LabelIntensityA);
            this.Controls.Add(this.m_LabelIntensityB);
            this.Controls.Add(this.m_LabelIntensityC);
            m_ScanObserverdControlList.Add(this.m_TextBoxIntensity);
            m_ScanObserverdControlList.Add(this.m_TrackBarIntensity);
        }

		/// <summary>
		/// Creates the color label, track bar and text box. No range is set on the color track bar
		/// here, unlike zoom and intensity.
		/// </summary>
		protected void CreateColorControls()
		{
            this.m_LabelColor = new LMSLabel();
            this.m_LabelColor.Name = "m_LabelColor";
            this.m_LabelColor.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            this.m_LabelColor.TextAlign = ContentAlignment.MiddleLeft;
            this.m_LabelColor.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleImageWF_Color");

            this.m_TrackBarColor = new RALVONOTrackBar();
            this.m_TrackBarColor.Name = "m_TrackBarColor";
            this.m_TrackBarColor.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            this.m_TrackBarColor.ValueChanged += new EventHandler(m_TrackBarColor_ValueChanged);


            this.m_TextBoxColor = new RALVONOTextBox();
            this.m_TextBoxColor.Name = "m_TextBoxColor";
            this.m_TextBoxColor.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            this.m_TextBoxColor.TextAlign = HorizontalAlignment.Right;
            // As with zoom, the color value typed in the box arrives only through TextSubmitted.
            this.m_TextBoxColor.AutoSubmit = false;
            this.m_TextBoxColor.TextSubmitted += new EventHandler(m_TextBoxColor_TextSubmitted);

            this.Controls.Add(this.m_LabelColor);
            this.Controls.Add(this.m_TrackBarColor);           
            this.Controls.Add(this.m_TextBoxColor);
            m_ScanObserverdControlList.Add(this.m_TrackBarColor);
			m_ScanObserverdControlList.Add(this.m_TextBoxColor);
		}

        /// <summary>
        /// Creates the brightness label, track bar and text box all hidden; they are still added to
        /// the panel and to the scan-observed list.
        /// </summary>
        protected void CreateBrightnessControls()
        {
            this.m_LabelBrightness = new LMSLabel();
            this.m_LabelBrightness.Name = "m_LabelBrightness";
            this.m_LabelBrightness.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            this.m_LabelBrightness.TextAlign = ContentAlignment.MiddleLeft;
            this.m_LabelBrightness.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleImageWF_Brightness");
            this.m_LabelBrightness.Visible = false;

            this.m_TrackBarBrightness = new RALVONOTrackBar();
            this.m_TrackBarBrightness.Name = "m_TrackBarBrightness";
            this.m_TrackBarBrightness.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            this.m_TrackBarBrightness.ValueChanged += new EventHandler(m_TrackBarBrightness_ValueChanged);
            this.m_TrackBarBrightness.Visible = false;

            this.m_TextBoxBrightness = new RALVONOTextBox();
            this.m_TextBoxBrightness.Name = "m_TextBoxBrightness";
            this.m_TextBoxBrightness.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            this.m_TextBoxBrightness.TextAlign = HorizontalAlignment.Right;
            this.m_TextBoxBrightness.AutoSubmit = false;
            this.m_TextBoxBrightness.TextSubmitted += new EventHandler(m_TextBoxBrightness_TextSubmitted);
			this.m_TextBoxBrightness.Visible = false;

            this.Controls.Add(this.m_LabelBrightness);
            this.Controls.Add(this.m_TrackBarBrightness);
            this.Controls.Add(this.m_TextBoxBrightness);
            m_ScanObserverdControlList.Add(this.m_TrackBarBrightness);
            m_ScanObserverdControlList.Add(this.m_TextBoxBrightness);
        }

		/// <summary>
		/// Creates a gamma track bar with several values and a black-to-white gradient, plus black,
		/// gamma and white labels. It attaches a separate handler to each of the three
		/// value-changed events and to the start and end of a scroll. The casts reach members
		/// declared on the base track-bar types. Unlike the other Create methods, neither the track
		/// bar nor the labels are added to Controls or to m_ScanObserverdControlList here.
		/// </summary>
		protected void CreateGammaControls()
		{
            this.m_MultipleTrackBarGamma = new MultipleScaledTrackBar();
            this.m_MultipleTrackBarGamma.Name = "m_MultipleTrackBarGamma";
            this.m_MultipleTrackBarGamma.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            ((RALVONOTrackBar)this.m_MultipleTrackBarGamma).ColorFiller = true;
            ((RALVONOTrackBar)this.m_MultipleTrackBarGamma).GradientFillColor_1 = Color.Black;
            ((RALVONOTrackBar)this.m_MultipleTrackBarGamma).GradientFillColor_2 = Color.White;
            ((RALVONOTrackBar)this.m_MultipleTrackBarGamma).UseGradientFillColoring = true;
            ((RALVONOMultipleTrackBar)m_MultipleTrackBarGamma).EventValue1Changed += new System.EventHandler(m_MultipleTrackBarGamma_EventValue1Changed);
            ((RALVONOMultipleTrackBar)m_MultipleTrackBarGamma).EventValue2Changed += new System.EventHandler(m_MultipleTrackBarGamma_EventValue2Changed);
            ((RALVONOMultipleTrackBar)m_MultipleTrackBarGamma).EventValue3Changed += new System.EventHandler(m_MultipleTrackBarGamma_EventValue3Changed);
            ((RALVONOTrackBar)this.m_MultipleTrackBarGamma).StartScroll += new System.EventHandler(m_MultipleTrackBarGamma_StartScroll);
            ((RALVONOTrackBar)this.m_MultipleTrackBarGamma).EndScroll += new System.EventHandler(m_MultipleTrackBarGamma_EndScroll);

            // The three labels get no text here; their alignments are left, center and right.
            this.m_LabelBlack = new LMSLabel();
            this.m_LabelBlack.Name = "m_LabelBlack";
            this.m_LabelBlack.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            this.m_LabelBlack.TextAlign = ContentAlignment.MiddleLeft;
            m_LabelGamma = new LMSLabel();
            this.m_LabelGamma.Name = "m_LabelGamma";
            this.m_LabelGamma.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            this.m_LabelGamma.TextAlign = ContentAlignment.MiddleCenter;
            m_LabelWhite = new LMSLabel();
            this.m_LabelWhite.Name = "m_LabelWhite";
            this.m_LabelWhite.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            this.m_LabelWhite.TextAlign = ContentAlignment.MiddleRight;
		}

        /// <summary>
        /// Creates the overlap-mode checkbox at a fixed 220 by 23 size with its own ToolTip; it is
        /// added to the panel but not to the scan-observed list.
        /// </summary>
        protected void CreateOverlapModeControls()
        {
            ToolTip tooltip = new ToolTip();

            this.m_CheckBoxOverlapMode = new LMSCheckBox();
            this.m_CheckBoxOverlapMode.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            this.m_CheckBoxOverlapMode.Text = "Hamamatsu Overlapping-Mode";
            this.m_CheckBoxOverlapMode.Size = new System.Drawing.Size(220, 23);
            this.m_CheckBoxOverlapMode.CheckedChanged += new System.EventHandler(this.m_CheckBoxOverlapMode_CheckedChanged);
            this.Controls.Add(this.m_CheckBoxOverlapMode);
            tooltip.SetToolTip(m_CheckBoxOverlapMode, ResLibrary.ResObj.Instance.GetString("ID_ToolTip_OverlapModeCheckbox"));
            tooltip.Active = true;
        }
		#endregion // Protected Methods (Creation)

		#region Protected Methods (Init)
        
		/// <summary>
		/// Rebuilds the binning dropdown from the server's binning list and selects the entry that
		/// matches the current binning. Entries are added in list order, so a dropdown position
		/// equals the index into m_BinningList.
		/// </summary>
		protected void InitBinningControls()
        {
            try
            {
				// clear the combobox in order to get empty
				m_ComboBoxBinning.Items.Clear();
								
                //this data container contains different values for different hardware
                m_BinningList = (System.Array)ServerStateNode_Root.Instance.Camera.Format.BinningList.Get();

				// get the state
				int binningStateValue = (int)ServerStateNode_Root.Instance.Camera.Format.Binning.Get();

				// create the dropdown entries depending on the container			
				int counter = 0;

				// With an empty prefix, the resource key is simply the name of the EBinningMode
				// value.
				const string prefix = "";
				string var_name = "";
				foreach (int item in m_BinningList)
				{
					// Casting an int that EBinningMode does not define still works; its ToString
					// then gives the digits, so the resource key is the number itself.
					EBinningMode binningModeValue = (EBinningMode)item;
					var_name = prefix + binningModeValue.ToString();
					
					// A lookup that fails for one entry adds the raw number instead, so positions
					// in the dropdown stay aligned with m_BinningList.
					try
					{
						m_ComboBoxBinning.Items.Add(ResObj.Instance.GetString(var_name));
					}
					catch (Exception exception)
					{
						DebugSystem.Trace(exception.ToString());
                        System.Console.WriteLine("Exception :" + exception.Message);
						m_ComboBoxBinning.Items.Add(item.ToString());
					}
					
					// Example: for a list {1, 2, 4} with current binning 2, the match happens
					// while counter is 1, so the second entry is selected.
					if ( item == binningStateValue )
                    {
                        m_ComboBoxBinning.SelectedIndexWithoutEvent = counter;
                        // UpdateValues runs only when a match is found; if the current binning is
                        // not in the list, nothing is selected and UpdateValues is not called.
                        UpdateValues();
                    }
					
					counter++;
				}
            }
            catch (Exception e)
            {
				// Any failure in reading the server state or converting values ends the method
				// with a message box, and the dropdown may then be only partly filled.
				DebugSystem.Trace(e.ToString());
                System.Console.WriteLine("Exception :" + e.Message);
				RALVONOMessageBox.Show("Can't initialize binning.");
            }
        }

        /// <summary>
        /// Loads the exposure list and the active channel's exposure index, sets the SameExposure
        /// and AutoExposure buttons, sets the track bar's range and ticks, and shows or hides the
        /// manual exposure controls.
        /// </summary>
        protected void InitExposureControls()
        {
            try
            {
                // Read through Value, while the other server values here are read through Get()
                // and a cast.
                bool sameExposure = HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.IsSameExposureTimeForAllChannelsActive.Value;
                //this data container contains different values for diffent hardware
                m_ExposureTimeList = (System.Array)ServerStateNode_Root.Instance.Camera.ExposureTimeList.Get();

                // get the current channel
                uint activeChannel = (uint)ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();

                // get the state
                HWServerConnection.ServerStateNode_CameraChannel channel = GetChannelFromIndex((int)activeChannel);
				
				// If no channel is found for the active index, nothing below runs and the controls
				// keep their previous state, although m_ExposureTimeList has already been
				// replaced.
				if (channel != null)
				{                
	                uint exposureTimeIndexValue = (uint)channel.ExposureTimeIndex.Get();

	                // update btn state
	                ToolBarBtn btn = GetButton("SameExposure");
	                if (btn != null)
	                {
                        // For active channel 3000, the SameExposure button is unchecked and
                        // disabled; for any other channel it is enabled and mirrors the
                        // same-exposure flag.
                        if (activeChannel != 3000)
                        {
                            btn.Enabled = true;
                            btn.CheckState = sameExposure;
                        }
                        else
                        {
                            btn.CheckState = false;
                            btn.Enabled = false;
                        }
	                }

	                // When one exposure is shared by all channels, the shared index replaces the
	                // channel's own, except for channel 3000, which keeps its own index.
	                if (sameExposure)
	                {
                        if (activeChannel != 3000)
                        {
		                    //change the index in order to get real shown exposure time
		                    exposureTimeIndexValue = (uint)ServerStateNode_Root.Instance.Camera.ChannelList.SameExposureTimeIndex.Get();
                        }
	                }

                    // update auto exposure
                    bool autoExposureStateValue = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.IsAutoExposure.Get();
                    // The AutoExposure button mirrors the server flag; its state also decides the
                    // visibility set at the end of this method.
                    ToolBarBtn btnAutoExp = GetButton("AutoExposure");
                    if (btnAutoExp != null)
                    {
                        btnAutoExp.CheckState = autoExposureStateValue;
                    }

	                // init scroll bar
	                int min = 0;
                        // Track bar positions are indices into the exposure list, e.g. 25 entries
                        // give a range of 0 to 24.
                        int max = m_ExposureTimeList.Length - 1;

                        m_TrackBarExposure.Minimum = min;
                        m_TrackBarExposure.Maximum = max;

                        int t_TickFrequency;
                        // Tick spacing is about a tenth of the range, rounded half up: a range of
                        // 24 gives 2 (remainder 4), a range of 26 gives 3 (remainder 6). An empty
                        // list makes max -1, the else branch then sees a range of 1, and the
                        // spacing is 0.
                        if (max >= min)
                        {
                            t_TickFrequency = (max - min) / 10;
                            long remainder = (max - min) % 10;
                            if (remainder >= 5)
                                t_TickFrequency = t_TickFrequency + 1;
                        }
                        else
                        {
                            t_TickFrequency = (min - max) / 10;
                            long remainder = (min - max) % 10;
                            if (remainder >= 5)
                                t_TickFrequency = t_TickFrequency + 1;
                        }

	                ((TrackBar)m_TrackBarExposure).TickFrequency = t_TickFrequency;
	                // The index goes straight onto the track bar, so it has to lie within 0 to max
	                // of the list just loaded.
	                m_TrackBarExposure.ValueWithoutEvent = (int)exposureTimeIndexValue;

	                // The text box shows the exposure for the same index the track bar was given.
	                SetExposureText(exposureTimeIndexValue);

                    // update control visibility
                    bool autoExposureEnabled = !autoExposureStateValue;
                    m_LabelExposure.Visible = autoExposureEnabled;
                    m_TrackBarExposure.Visible = autoExposureEnabled;
                    m_TextBoxExposure.Visible = autoExposureEnabled;
                    m_LabelExposureTimeUnit.Visible = autoExposureEnabled;
				}
            }
            catch (Exception e)
            {
				// A failure anywhere above shows one message box, and the exposure controls may
				// then be only partly updated.
				DebugSystem.Trace(e.ToString());
                System.Console.WriteLine("Exception :" + e.Message);
				RALVONOMessageBox.Show("Can't initialize exposure time.");
            }
        }

        /// <summary>
        /// Fills the fluorochrome dropdown with the user-defined names of the active channels and
        /// selects the entry for the active channel index.
        /// </summary>
        protected void InitFluorochromesControl()
        {
            // clear dropdown
            m_ComboBoxFluorochromes.Items.Clear();

            // The server value is unboxed as uint and then converted to int for comparison with
            // channel positions.
            int activeChannel = (int)(uint)ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();

            // If the active index is not below the channel count, the dropdown is left empty.
            if (activeChannel < ServerStateNode_Root.Instance.Camera.ChannelList.Count)
            {
                // create dropdown entries
                int channelIndex = 0;
                foreach (HWServerConnection.ServerStateNode_CameraChannel channel in ServerStateNode_Root.Instance.Camera.ChannelList)
                {
                    // Inactive channels are skipped, but channelIndex still counts them.
                    if ((bool)channel.IsActive.Get())
                    {
                        m_ComboBoxFluorochromes.Items.Add((string)channel.UserDefName.Get());
                        // Only active channels are added, so the entry for the active channel is
                        // selected by its position in the dropdown, not its index in the full list.
                        if (channelIndex == activeChannel)
                            m_ComboBoxFluorochromes.SelectedIndex = m_ComboBoxFluorochromes.Items.Count - 1;
                    }
                    // Because this counts every channel, channelIndex matches positions in the
                    // full list. Example: channel 0 inactive, channels 1 and 2 active, active
                    // index 2 gives entries for 1 and 2, and the second entry is selected. If the
                    // active channel is itself inactive, nothing is selected.
                    channelIndex++;
                }
            }
        }
		#endregion // Protected Methods (Init)
	}
}
