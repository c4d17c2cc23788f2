/*
 * Builds two settings panels for the camera configuration page and places them on m_TabPageBlank.
 * The gain calibration panel always holds an enable checkbox and a Start button; when
 * m_bGainCalibrationSliderEnable is set it also holds threshold, max grey value and EM gain step
 * size rows (label, trackbar, text box) plus ROI X/Y inputs. The readout mode panel holds two
 * radio buttons for normal and EM readout. Layout uses fixed pixel positions, and most controls
 * take their position from the Bottom or Right of a control created before them, so creation order
 * matters. Both methods read sizes from m_PanelHistogram or m_PanelColorMode and add to
 * m_TabPageBlank, so those must exist before either is called.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using RALVONO = VelmeTro.GUI;
using VelmeTro.GUI;
using VelmeTro.General;


using LASLife.Modules;

namespace LASLife.Configuration
{
	public partial class ConfigModuleCamera : ConfigBaseModule
	{
		/// #GainCalibration
		protected void CreateGainCalibrationControls()
		{
			// The panel is created first but filled and attached to the tab page only at the end,
			// after every child has been given its position.
			m_PanelGainCalibrationControls = new LMSControlPanel();
			m_PanelGainCalibrationControls.PanelStyle = ControlPanelStyle.Outlook;
			m_PanelGainCalibrationControls.Floating = false;
			m_PanelGainCalibrationControls.Text = "GainCalibration";
			m_PanelGainCalibrationControls.CaptionLine = true;

			// This heading label is never given a Location, so its Left stays at the default 0;
			// the other controls use Left + 25 as their margin, which gives x = 25.
			m_LabelGainCalibrationControls = new LMSLabel();
			m_LabelGainCalibrationControls.Name = "m_LabelGainCalibrationControls";
			m_LabelGainCalibrationControls.Font = FontHelper.GetUnivers57Font(9, FontStyle.Bold);
			m_LabelGainCalibrationControls.AutoSize = true;
			m_LabelGainCalibrationControls.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			m_LabelGainCalibrationControls.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelGainCalibrationControls.Text = "GainCalibration";
			m_CheckBoxGainCalibrationControls = new LMSCheckBox();
			m_CheckBoxGainCalibrationControls.Name = "m_CheckBoxGainCalibrationControls";
			m_CheckBoxGainCalibrationControls.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			m_CheckBoxGainCalibrationControls.Text = "Gain calibration";
			m_CheckBoxGainCalibrationControls.CheckedChanged += new EventHandler(m_CheckBoxGainCalibrationControls_CheckedChanged);
			// With the heading at x = 0 the checkbox lands at (25, 25), and its 180x25 size puts
			// its Bottom at 50, which the compact Start button position relies on.
			m_CheckBoxGainCalibrationControls.Location = new Point(m_LabelGainCalibrationControls.Left + 25, 25);
			m_CheckBoxGainCalibrationControls.Size = new Size(180, 25);
			// Each control is handed to its own ScanDependentEnabler; the local variables holding
			// these objects are not read again in this method.
			ScanDependentEnabler enablerGainCalibration = new ScanDependentEnabler(m_CheckBoxGainCalibrationControls);

			m_LabelGainCalibrationThreshold = new LMSLabel();
			m_LabelGainCalibrationThreshold.Name = "m_LabelGainCalibrationThreshold";
			m_LabelGainCalibrationThreshold.AutoSize = true;
			m_LabelGainCalibrationThreshold.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			m_LabelGainCalibrationThreshold.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelGainCalibrationThreshold.Text = "Threshold";
			m_LabelGainCalibrationThreshold.Size = new Size(80, 15);
			// Rows stack downward from here: this label sits at y = 45 under the checkbox, and
			// each later row takes its y from the Bottom of the control above it, so resizing one
			// row moves every row below it.
			m_LabelGainCalibrationThreshold.Location = new Point(m_LabelGainCalibrationControls.Left + 25, 45);
			ScanDependentEnabler enablerGainCalibrationThreshold = new ScanDependentEnabler(m_LabelGainCalibrationThreshold);

			m_TrackbarGainCalibrationThreshold = new RALVONOTrackBar();
			m_TrackbarGainCalibrationThreshold.Name = "m_TrackbarGainCalibrationThreshold";
			m_TrackbarGainCalibrationThreshold.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			m_TrackbarGainCalibrationThreshold.ValueChanged += new EventHandler(m_TrackbarGainCalibrationThreshold_ValueChanged);
			// Trackbars start at x = GAIN_CALIBRATION_ROI rather than at the 25-pixel label
			// margin; each is 140 wide, so the text box placed at its Right starts at
			// GAIN_CALIBRATION_ROI + 140.
			m_TrackbarGainCalibrationThreshold.Location = new Point(GAIN_CALIBRATION_ROI, m_LabelGainCalibrationThreshold.Bottom);
			m_TrackbarGainCalibrationThreshold.Size = new Size(140, 32);
			ScanDependentEnabler enablerGainCalibrationTrackbarThreshold = new ScanDependentEnabler(m_TrackbarGainCalibrationThreshold);

			m_TextBoxGainCalibrationThreshold = new RALVONOTextBox();
			m_TextBoxGainCalibrationThreshold.Name = "m_TextBoxGainCalibrationThreshold";
			m_TextBoxGainCalibrationThreshold.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			m_TextBoxGainCalibrationThreshold.TextAlign = HorizontalAlignment.Right;
			// With AutoSubmit off, typed values reach the class through the TextSubmitted handler
			// subscribed on the next line, separate from the trackbar's ValueChanged handler.
			m_TextBoxGainCalibrationThreshold.AutoSubmit = false;
			m_TextBoxGainCalibrationThreshold.TextSubmitted += new EventHandler(m_TextBoxGainCalibrationThreshold_TextSubmitted);
			m_TextBoxGainCalibrationThreshold.Location = new Point(m_TrackbarGainCalibrationThreshold.Right, m_TrackbarGainCalibrationThreshold.Top + 2);
			m_TextBoxGainCalibrationThreshold.Size = new Size(40, 23);
			ScanDependentEnabler enablerGainCalibrationTextBoxThreshold = new ScanDependentEnabler(m_TextBoxGainCalibrationThreshold);

			m_LabelGainCalibrationMaxGreyValue = new LMSLabel();
			m_LabelGainCalibrationMaxGreyValue.Name = "m_LabelGainCalibrationMaxGreyValue";
			m_LabelGainCalibrationMaxGreyValue.AutoSize = true;
			m_LabelGainCalibrationMaxGreyValue.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			m_LabelGainCalibrationMaxGreyValue.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelGainCalibrationMaxGreyValue.Text = "MaxGreyValue";
			m_LabelGainCalibrationMaxGreyValue.Size = new Size(80, 15);
			// The MaxGreyValue row begins 2 pixels under the threshold trackbar's Bottom, keeping
			// the same 25-pixel label margin.
			m_LabelGainCalibrationMaxGreyValue.Location = new Point(m_LabelGainCalibrationControls.Left + 25, m_TrackbarGainCalibrationThreshold.Bottom + 2);
			ScanDependentEnabler enablerGainCalibrationMaxGreyValue = new ScanDependentEnabler(m_LabelGainCalibrationMaxGreyValue);

			m_TrackbarGainCalibrationMaxGreyValue = new RALVONOTrackBar();
			m_TrackbarGainCalibrationMaxGreyValue.Name = "m_TrackbarGainCalibrationMaxGreyValue";
			m_TrackbarGainCalibrationMaxGreyValue.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			m_TrackbarGainCalibrationMaxGreyValue.ValueChanged += new EventHandler(m_TrackbarGainCalibrationMaxGreyValue_ValueChanged);
			m_TrackbarGainCalibrationMaxGreyValue.Location = new Point(GAIN_CALIBRATION_ROI, m_LabelGainCalibrationMaxGreyValue.Bottom + 2);
			m_TrackbarGainCalibrationMaxGreyValue.Size = new Size(140, 32);
			ScanDependentEnabler enablerGainCalibrationMaxGreyValueTrackbar = new ScanDependentEnabler(m_TrackbarGainCalibrationMaxGreyValue);

			m_TextBoxGainCalibrationMaxGreyValue = new RALVONOTextBox();
			m_TextBoxGainCalibrationMaxGreyValue.Name = "m_TextBoxGainCalibrationMaxGreyValue";
			m_TextBoxGainCalibrationMaxGreyValue.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			m_TextBoxGainCalibrationMaxGreyValue.TextAlign = HorizontalAlignment.Right;
			m_TextBoxGainCalibrationMaxGreyValue.AutoSubmit = false;
			m_TextBoxGainCalibrationMaxGreyValue.TextSubmitted += new EventHandler(m_TextBoxGainCalibrationMaxGreyValue_TextSubmitted);
			m_TextBoxGainCalibrationMaxGreyValue.Location = new Point(m_TrackbarGainCalibrationMaxGreyValue.Right, m_TrackbarGainCalibrationMaxGreyValue.Top + 2);
			m_TextBoxGainCalibrationMaxGreyValue.Size = new Size(40, 23);
			ScanDependentEnabler enablerGainCalibrationMaxGreyValueTexboxBox = new ScanDependentEnabler(m_TextBoxGainCalibrationMaxGreyValue);

			m_LabelGainCalibrationEMGainStepSize = new LMSLabel();
			m_LabelGainCalibrationEMGainStepSize.Name = "m_LabelGainCalibrationEMGainStepSize";
			m_LabelGainCalibrationEMGainStepSize.AutoSize = true;
			m_LabelGainCalibrationEMGainStepSize.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			m_LabelGainCalibrationEMGainStepSize.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelGainCalibrationEMGainStepSize.Text = "EMGainStepSize";
			m_LabelGainCalibrationEMGainStepSize.Size = new Size(80, 15);
			m_LabelGainCalibrationEMGainStepSize.Location = new Point(m_LabelGainCalibrationControls.Left + 25, m_TrackbarGainCalibrationMaxGreyValue.Bottom + 2);
			ScanDependentEnabler enablerGainCalibrationEMGainStepSize = new ScanDependentEnabler(m_LabelGainCalibrationEMGainStepSize);

			m_TrackbarGainCalibrationEMGainStepSize = new RALVONOTrackBar();
			m_TrackbarGainCalibrationEMGainStepSize.Name = "m_TrackbarGainCalibrationEMGainStepSize";
			m_TrackbarGainCalibrationEMGainStepSize.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			m_TrackbarGainCalibrationEMGainStepSize.ValueChanged += new EventHandler(m_TrackbarGainCalibrationEMGainStepSize_ValueChanged);
			m_TrackbarGainCalibrationEMGainStepSize.Location = new Point(GAIN_CALIBRATION_ROI, m_LabelGainCalibrationEMGainStepSize.Bottom + 2);
			m_TrackbarGainCalibrationEMGainStepSize.Size = new Size(140, 32);
			ScanDependentEnabler enablerGainCalibrationEMGainStepSizeTrackbar = new ScanDependentEnabler(m_TrackbarGainCalibrationEMGainStepSize);

			m_TextBoxGainCalibrationEMGainStepSize = new RALVONOTextBox();
			m_TextBoxGainCalibrationEMGainStepSize.Name = "m_TextBoxGainCalibrationEMGainStepSize";
			m_TextBoxGainCalibrationEMGainStepSize.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			m_TextBoxGainCalibrationEMGainStepSize.TextAlign = HorizontalAlignment.Right;
			m_TextBoxGainCalibrationEMGainStepSize.AutoSubmit = false;
			m_TextBoxGainCalibrationEMGainStepSize.TextSubmitted += new EventHandler(m_TextBoxGainCalibrationEMGainStepSize_TextSubmitted);
			// The x comes from the MaxGreyValue trackbar's Right; both trackbars start at
			// GAIN_CALIBRATION_ROI with width 140, so while they keep these sizes this matches the
			// EMGainStepSize trackbar's Right.
			m_TextBoxGainCalibrationEMGainStepSize.Location = new Point(m_TrackbarGainCalibrationMaxGreyValue.Right, m_TrackbarGainCalibrationEMGainStepSize.Top + 2);
			m_TextBoxGainCalibrationEMGainStepSize.Size = new Size(40, 23);
			ScanDependentEnabler enablerGainCalibrationEMGainStepSizeTextBox = new ScanDependentEnabler(m_TextBoxGainCalibrationEMGainStepSize);

			m_TextBoxGainCalibrationROIX = new RALVONOTextBox();
			m_TextBoxGainCalibrationROIX.Name = "m_TextBoxGainCalibrationROIX";
			m_TextBoxGainCalibrationROIX.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			m_TextBoxGainCalibrationROIX.TextAlign = HorizontalAlignment.Right;
			m_TextBoxGainCalibrationROIX.AutoSubmit = false;
			m_TextBoxGainCalibrationROIX.TextSubmitted += new EventHandler(m_TextBoxGainCalibrationROIX_TextSubmitted);
			// The ROI row drops back to x = 25 and sits 3 pixels under the last trackbar; at width
			// 40 this box's Right is 65.
			m_TextBoxGainCalibrationROIX.Location = new Point(25, m_TrackbarGainCalibrationEMGainStepSize.Bottom + 3);
			m_TextBoxGainCalibrationROIX.Size = new Size(40, 23);
			ScanDependentEnabler enablerGainCalibrationROIX = new ScanDependentEnabler(m_TextBoxGainCalibrationROIX);
			
			m_TextBoxGainCalibrationROIY = new RALVONOTextBox();
			m_TextBoxGainCalibrationROIY.Name = "m_TextBoxGainCalibrationROIY";
			m_TextBoxGainCalibrationROIY.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			m_TextBoxGainCalibrationROIY.TextAlign = HorizontalAlignment.Right;
			m_TextBoxGainCalibrationROIY.AutoSubmit = false;
			m_TextBoxGainCalibrationROIY.TextSubmitted += new EventHandler(m_TextBoxGainCalibrationROIY_TextSubmitted);
			// The ROI Y box starts GAIN_CALIBRATION_EMSTEPSIZE pixels after the ROI X box, at 65 +
			// GAIN_CALIBRATION_EMSTEPSIZE, on the same row.
			m_TextBoxGainCalibrationROIY.Location = new Point(m_TextBoxGainCalibrationROIX.Right + GAIN_CALIBRATION_EMSTEPSIZE, m_TextBoxGainCalibrationROIX.Top);
			m_TextBoxGainCalibrationROIY.Size = new Size(40, 23);
			ScanDependentEnabler enablerGainCalibrationROIY = new ScanDependentEnabler(m_TextBoxGainCalibrationROIY);

			m_LabelGainCalibrationROIX = new LMSLabel();
			m_LabelGainCalibrationROIX.Name = "m_LabelGainCalibrationROIX";
			m_LabelGainCalibrationROIX.AutoSize = true;
			m_LabelGainCalibrationROIX.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			m_LabelGainCalibrationROIX.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelGainCalibrationROIX.Text = "ROI X";
			m_LabelGainCalibrationROIX.Size = new Size(80, 15);
			// The ROI X label is drawn 5 pixels right of its box, at x = 70, inside the gap before
			// the ROI Y box, and shares the box's Top.
			m_LabelGainCalibrationROIX.Location = new Point(m_TextBoxGainCalibrationROIX.Right + 5, m_TextBoxGainCalibrationROIX.Top);
			ScanDependentEnabler enablerGainCalibrationROIXLabel = new ScanDependentEnabler(m_LabelGainCalibrationROIX);

			m_LabelGainCalibrationROIY = new LMSLabel();
			m_LabelGainCalibrationROIY.Name = "m_LabelGainCalibrationROIY";
			m_LabelGainCalibrationROIY.AutoSize = true;
			m_LabelGainCalibrationROIY.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			m_LabelGainCalibrationROIY.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelGainCalibrationROIY.Text = "ROI Y";
			m_LabelGainCalibrationROIY.Size = new Size(80, 15);
			// The ROI Y label also takes its y from the ROI X box, so both labels and both boxes
			// share one row.
			m_LabelGainCalibrationROIY.Location = new Point(m_TextBoxGainCalibrationROIY.Right + 5, m_TextBoxGainCalibrationROIX.Top);
			ScanDependentEnabler enablerGainCalibrationROIYLabel = new ScanDependentEnabler(m_LabelGainCalibrationROIY);

			m_ButtonGainCalibrationStart = new LMSButton();
			m_ButtonGainCalibrationStart.Text = "Start";
			m_ButtonGainCalibrationStart.Width = 60;
			// The Start button is shown in both layouts; only its vertical position depends on the
			// slider flag.
			m_ButtonGainCalibrationStart.Click += new EventHandler(m_ButtonGainCalibrationStart_Click);

			if (m_bGainCalibrationSliderEnable)
			{
				// In the full layout the button goes 4 pixels under the ROI row, the lowest row
				// created above, so it depends on the ROI boxes being positioned first.
				m_ButtonGainCalibrationStart.Location = new Point(25, m_TextBoxGainCalibrationROIX.Bottom + 4);
			}
			else
			{
				// In the compact layout it sits just under the checkbox: 50 + 12 gives y = 62 at x
				// = 25.
				m_ButtonGainCalibrationStart.Location = new Point(25, m_CheckBoxGainCalibrationControls.Bottom + 12);
			}
			// make it the size of HistogramPanel
			if (m_bGainCalibrationSliderEnable)
			{
				// Reading m_PanelHistogram.Size requires that panel to be created before this
				// method runs.
				m_PanelGainCalibrationControls.Size = m_PanelHistogram.Size;
			}
			else
			{
				// The compact panel copies m_PanelColorMode instead, which must likewise already
				// exist.
				m_PanelGainCalibrationControls.Size = m_PanelColorMode.Size;
			}
			//  add to panel			
			m_PanelGainCalibrationControls.Controls.Add(m_CheckBoxGainCalibrationControls);
			// The checkbox and Start button are added in both layouts.
			m_PanelGainCalibrationControls.Controls.Add(m_ButtonGainCalibrationStart);

			// we need a visual feedback of the current setting - so disable sliders/textboxes in case we do not have enough 
			// space so we only show the checkbox and the start button.

			if (m_bGainCalibrationSliderEnable)
			{
				// Only in the full layout are the rows added; otherwise these controls are still
				// created, wired and positioned and kept in their fields, but never placed in any
				// container, so they are not shown.
				m_PanelGainCalibrationControls.Controls.Add(m_TrackbarGainCalibrationThreshold);
				m_PanelGainCalibrationControls.Controls.Add(m_TextBoxGainCalibrationThreshold);
				m_PanelGainCalibrationControls.Controls.Add(m_LabelGainCalibrationThreshold);
				m_PanelGainCalibrationControls.Controls.Add(m_LabelGainCalibrationMaxGreyValue);
				m_PanelGainCalibrationControls.Controls.Add(m_TrackbarGainCalibrationMaxGreyValue);
				m_PanelGainCalibrationControls.Controls.Add(m_TextBoxGainCalibrationMaxGreyValue);
				m_PanelGainCalibrationControls.Controls.Add(m_LabelGainCalibrationEMGainStepSize);
				m_PanelGainCalibrationControls.Controls.Add(m_TrackbarGainCalibrationEMGainStepSize);
				m_PanelGainCalibrationControls.Controls.Add(m_TextBoxGainCalibrationEMGainStepSize);
				m_PanelGainCalibrationControls.Controls.Add(m_LabelGainCalibrationROIX);
				m_PanelGainCalibrationControls.Controls.Add(m_LabelGainCalibrationROIY);
				m_PanelGainCalibrationControls.Controls.Add(m_TextBoxGainCalibrationROIX);
				m_PanelGainCalibrationControls.Controls.Add(m_TextBoxGainCalibrationROIY);
			}
			// Add to the Configpage.
			m_TabPageBlank.Controls.Add(m_PanelGainCalibrationControls);
		}
		/// <summary>
		/// Creates the widgets needed to switch between the CCD imaging modes.
		/// </summary>
		/// #EMCCD
		protected void CreateCCDModeControls()
		{
			// The readout mode panel follows the same pattern: build the panel, build and place
			// the children, then attach them.
			m_PanelCCDMode = new LMSControlPanel();
			m_PanelCCDMode.PanelStyle = ControlPanelStyle.Outlook;
			m_PanelCCDMode.Floating = false;
			m_PanelCCDMode.Text = "Set readout mode to";
			m_PanelCCDMode.CaptionLine = true;

			// As above, this heading label gets no Location, so its Left is 0 and the radio
			// buttons start at x = 25.
			m_LabelCCDMode = new LMSLabel();
			m_LabelCCDMode.Name = "m_LabelCCDMode";
			m_LabelCCDMode.Font = FontHelper.GetUnivers57Font(9, FontStyle.Bold);
			m_LabelCCDMode.AutoSize = true;
			m_LabelCCDMode.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			m_LabelCCDMode.TextAlign = ContentAlignment.MiddleLeft;
			m_LabelCCDMode.Text = "Set readout mode to";

			m_RButtonCCDNORMAL = new LMSRadioButton();
			m_RButtonCCDNORMAL.Name = "m_RButtonCCDNORMAL";
			m_RButtonCCDNORMAL.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			m_RButtonCCDNORMAL.Text = "Normal-CCD";
			// Only the Normal-CCD button subscribes to CheckedChanged; in a shared container,
			// checking one radio button unchecks the other, so this handler also fires when EM-CCD
			// is chosen.
			m_RButtonCCDNORMAL.CheckedChanged += new EventHandler(m_RButtonCCDNORMAL_CheckedChanged);

			// EM-CCD has no handler of its own, so the class learns of its selection only through
			// the Normal-CCD button losing its check.
			m_RButtonCCDEM = new LMSRadioButton();
			m_RButtonCCDEM.Name = "m_RButtonCCDEM";
			m_RButtonCCDEM.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			m_RButtonCCDEM.Text = "EM-CCD";

			m_RButtonCCDNORMAL.Location = new Point(m_LabelCCDMode.Left + 25, 30);
			m_RButtonCCDNORMAL.Size = new Size(180, 25);
			// Normal-CCD sits at (25, 30) with Bottom 55, so EM-CCD goes 10 pixels lower at (25,
			// 65).
			m_RButtonCCDEM.Location = new Point(m_LabelCCDMode.Left + 25, m_RButtonCCDNORMAL.Bottom + 10);
			m_RButtonCCDEM.Size = new Size(180, 25);

			// The panel's x and y both take the value of GAIN_CALIBRATION_ROI.
			m_PanelCCDMode.Location = new Point(GAIN_CALIBRATION_ROI, GAIN_CALIBRATION_ROI);
			// Fitted to the buttons this gives a width of 205 + 10 = 215 and a height of 90 +
			// GAIN_CALIBRATION_ROI.
			m_PanelCCDMode.Size = new Size(m_RButtonCCDEM.Right + 10, m_RButtonCCDEM.Bottom + GAIN_CALIBRATION_ROI);
			// The final size is copied from m_PanelColorMode and replaces the fitted size from the
			// line above, so that panel must exist before this call.
			m_PanelCCDMode.Size = m_PanelColorMode.Size;

			// Add the widgets to the panel.
			m_PanelCCDMode.Controls.Add(m_RButtonCCDNORMAL);
			// Adding both buttons to the same panel groups them, so exactly one readout mode can
			// be checked at a time.
			m_PanelCCDMode.Controls.Add(m_RButtonCCDEM);

			// Add the panel to the CamerasTabPage.
			m_TabPageBlank.Controls.Add(m_PanelCCDMode);
		}
	}
}
