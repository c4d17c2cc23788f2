/*
 * Builds the XY scan panel's child controls, keeps the rotation and FLIM phase input pairs in step
 * with hardware parameters on the server state tree, and paints separator lines between control
 * groups. CreateControls must run first: each Create method places its controls relative to
 * controls made earlier, then the Init and Update methods read hardware state, and ResizeControls
 * lays everything out. Each value handler writes the new value to a HWParameter node, mirrors it
 * into the partner control and calls m_Observer.Update. Exceptions in handlers are traced and
 * swallowed, so the panel stays usable when a hardware call fails.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using SoftwarePatterns;
using VelmeTro.GUI;
using HWServerConnection;
using VelmeTro.General;
using ResLibrary;

namespace LASLife.Modules
{
	public partial class ModuleXYScan : VelmeTro.GUI.LMSControlPanel
	{
		/// <summary>
		/// Turns the integer trackbar position into an angle by dividing by m_dAngleFactor, sends
		/// it to the hardware, then mirrors it into the up-down through ValueWithoutEvent and
		/// repaints it at once with Control.Update.
		/// </summary>
		private void m_TrackBarRotation_ValueChanged(object Sender, System.EventArgs e)
		{
			try
			{
				double val = m_TrackBarRotation.Value / m_dAngleFactor;
				HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.ScanRotationAngle.Set(val);
				m_UpDownRotation.ValueWithoutEvent = Convert.ToDecimal(m_TrackBarRotation.Value / m_dAngleFactor);
				m_UpDownRotation.Update();
				m_Observer.Update();
			}
			catch (Exception ex)
			{
				// If Set throws, the up-down and observer are not updated and the error is only
				// traced.
				DebugSystem.Trace(ex.ToString());
			}

		}

		/// <summary>
		/// The reverse of the trackbar handler: the decimal up-down value goes to the hardware,
		/// then is multiplied by m_dAngleFactor for the trackbar. With a factor of 10, 12.34 gives
		/// 123.4, which Convert.ToInt32 rounds to 123, so the trackbar can hold a slightly
		/// different angle than the up-down.
		/// </summary>
		private void m_UpDownRotation_ValueChanged(object sender, System.EventArgs e)
		{
			try
			{
				double uiValue = Convert.ToDouble(m_UpDownRotation.Value);
				HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.ScanRotationAngle.Set(Convert.ToDouble(m_UpDownRotation.Value));
				double trackingValue = Convert.ToDouble(m_UpDownRotation.Value) * m_dAngleFactor;
				m_TrackBarRotation.ValueWithoutEvent = Convert.ToInt32(trackingValue);
				m_Observer.Update();
			}
			catch (Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
			}

		}

		/// <summary>
		/// Separator lines are drawn only when m_bDrawSeparatorLines is set. Their heights follow
		/// which optional rows are showing, so each line sits under the last visible control of its
		/// group.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			// Gap in pixels between a control's bottom edge and its separator; the link label gets
			// a smaller gap.
			int paddingBottom = 10;
			int paddingBottomLink = 5;

			Graphics g = e.Graphics;

			if (this.m_bDrawSeparatorLines)
			{
				Pen pen = new Pen(LMSColor.DustyGray);

				// First separator: under the phase X trackbar when only bidirectional X is on;
				// under the FLIM phase label whenever the FLIM trackbar is visible; otherwise
				// under the speed combo.
				if (this.m_CheckBoxBiDirX.Checked && !this.m_TrackBarPhaseSMD.Visible)
				{
					this.DrawLineBelowControlInRectangle(g, pen, this.ClientRectangle, m_TrackBarPhaseX, paddingBottom);
				}
				else if (!this.m_CheckBoxBiDirX.Checked && this.m_TrackBarPhaseSMD.Visible)
				{
					this.DrawLineBelowControlInRectangle(g, pen, this.ClientRectangle, m_LabelPhaseSMD, paddingBottom);
				}
				else if (this.m_CheckBoxBiDirX.Checked && this.m_TrackBarPhaseSMD.Visible)
				{
					this.DrawLineBelowControlInRectangle(g, pen, this.ClientRectangle, m_LabelPhaseSMD, paddingBottom);
				}
				else
				{
					this.DrawLineBelowControlInRectangle(g, pen, this.ClientRectangle, this.m_ComboBoxSpeed, paddingBottom);
				}

				this.DrawLineBelowControlInRectangle(g, pen, this.ClientRectangle, this.m_LinkLabelSectionThickness, paddingBottomLink);

				// Third separator: under the rotation trackbar when the hardware reports rotation
				// support, else under the auto gain button if it is visible, else under the frame
				// average combo.
				if ((bool)HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.CanDoRotationAngle.Get())
				{
					this.DrawLineBelowControlInRectangle(g, pen, this.ClientRectangle, this.m_TrackBarRotation, paddingBottom);
				}
				else if (!this.m_ButtonAutoGain.Visible)
				{
					this.DrawLineBelowControlInRectangle(g, pen, this.ClientRectangle, this.m_ComboBoxFrameAvg, paddingBottom);
				}
				else if (this.m_ButtonAutoGain.Visible)
				{
					this.DrawLineBelowControlInRectangle(g, pen, this.ClientRectangle, this.m_ButtonAutoGain, paddingBottom);
				}

				// Extra separator under the correction ring set button, drawn only when both the
				// ring label and the pinhole panel are visible.
				if (this.m_LabelMotCorrRing.Visible && this.m_PanelPinhole.Visible)
				{
					this.DrawLineBelowControlInRectangle(g, pen, this.ClientRectangle, m_ButtonMotCorrSet, paddingBottom);
				}

				pen.Dispose();
			}
		}

		/// <summary>
		/// Draws a horizontal line inset 10 px from both sides of the rectangle. With a client
		/// width of 300, a control bottom of 120 and padding 10, it runs from (10,130) to
		/// (290,130).
		/// </summary>
		private void DrawLineBelowControlInRectangle(Graphics g, Pen pen, Rectangle rectangle, Control control, int paddingBottom)
		{
			g.DrawLine(pen, (rectangle.Left + 10), control.Bottom + paddingBottom, (rectangle.Right - 10), control.Bottom + paddingBottom);
		}

		protected override void OnResize(EventArgs e)
		{
			// Base handling runs first, then the child controls are laid out again for the new
			// size.
			base.OnResize(e);
			this.ResizeControls();
		}

		/// <summary>
		/// Sets the caption and two bitmaps from the resource library, and disables the whole panel
		/// when the hardware reports no confocal support.
		/// </summary>
		protected void InitModule()
		{

			Text = ResObj.Instance.GetString("ID_ModuleXYScan_Caption");
			Name = "ModuleXYScan";

			this.m_Bitmap_MaxResolution = ResObj.Instance.GetBitmap("ID_Bitmap_MaxOptResolution");
			this.m_Bitmap_Chain = ResObj.Instance.GetBitmap("ID_Bitmap_Chain");

			Enabled = (bool)HWServerConnection.ServerStateNode_Root.Instance.Confocal.CanDoConfocal.Get();

		}

		/// <summary>
		/// The order of the Create calls matters: the speed row is placed under the scan format
		/// combo, the bidirectional X row beside the speed combo, and the FLIM phase row under the
		/// phase X trackbar. Reordering them would read controls that are not yet created.
		/// </summary>
		protected void CreateControls()
		{

			CreateComboScanFormat();
			CreateComboSpeed();
			CreateToolBoxPanning();
			CreateTrackBarZoom();
			CreateStateAndInputControls();
			CreateAveraging();
			CreateComboAccu();
			CreateScanFieldRotation();
			CreateControlsPinhole();
			CreateAutoGainButton();
			CreateControlsBiDirX();
			CreateControlsPhaseFLIM();
			CreateControlsMotCorrRing();


			// Initialisation from hardware state starts only after every control exists, and
			// layout runs last.
			InitScanFormatControls();
			InitSpeedControls();
			InitZoomControls();
			InitScanFieldRotationControls();
			InitLineAverageControl();
			InitFrameAverageControl();
			InitAccumulationControl();
			InitLineAccumulationControl();
			InitPinholeControls();
			InitPhaseXControls();
			InitPhaseFLIMControls();
			UpdateBiDirXControl();
			UpdateMotCorrRing();
			UpdateValues();

			ResizeControls();

		}

		/// <summary>
		/// Lays out the first row at y = 25: the label spans x 10 to 50, the combo starts at 55 and
		/// ends at 155, and the pinhole check box starts 20 px further at 175.
		/// </summary>
		protected void CreateComboScanFormat()
		{

			//
			// m_LabelScanFormat
			//
			this.m_LabelScanFormat = new LMSLabel();
			this.m_LabelScanFormat.Name = "m_LabelScanFormat";
			this.m_LabelScanFormat.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			this.m_LabelScanFormat.Location = new Point(10, 25);
			this.m_LabelScanFormat.Size = new Size(40, 23);
			this.m_LabelScanFormat.TextAlign = ContentAlignment.MiddleLeft;
			this.m_LabelScanFormat.Text = ResObj.Instance.GetString("ID_ModuleXYScan_Format");

			//
			// m_ComboBoxScanFormat
			//
			this.m_ComboBoxScanFormat = new LMSComboBox();
			this.m_ComboBoxScanFormat.Name = "m_ComboBoxScanFormat";
			this.m_ComboBoxScanFormat.ReadOnly = true;
			this.m_ComboBoxScanFormat.Location = new Point(this.m_LabelScanFormat.Right + 5, 25);
			this.m_ComboBoxScanFormat.Size = new Size(100, 23);
			this.m_ComboBoxScanFormat.SelectionChangeComitted += new System.EventHandler(this.m_ComboBoxScanFormat_SelectedIndexChanged);
			// The combo is wrapped in a ScanDependentEnabler, as are the speed combo and the
			// bidirectional X check box.
			this.m_EnablerScanFormat = new ScanDependentEnabler(this.m_ComboBoxScanFormat);

			this.m_FormatList = new ArrayList();

			this.m_CheckActivatorPinnhole = new LMSCheckBox();
			this.m_CheckActivatorPinnhole.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			this.m_CheckActivatorPinnhole.Text = "Pinhole";
			this.m_CheckActivatorPinnhole.Location = new Point(this.m_ComboBoxScanFormat.Right + 20, 25);
			this.m_CheckActivatorPinnhole.Width = 100;
			this.m_CheckActivatorPinnhole.CheckedChanged += new System.EventHandler(this.m_CheckActivatorPinnhole_CheckedChanged);

			//
			// Add controls to this panel
			//
			this.Controls.Add(this.m_LabelScanFormat);
			this.Controls.Add(this.m_ComboBoxScanFormat);
			this.Controls.Add(this.m_CheckActivatorPinnhole);

		}

		protected void CreateComboSpeed()
		{
			//
			// m_LabelSpeed
			//
			this.m_LabelSpeed = new LMSLabel();
			this.m_LabelSpeed.Name = "m_LabelSpeed";
			this.m_LabelSpeed.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			// The speed row sits 2 px below the scan format combo, so with the first row at 25 and
			// height 23 it starts at y = 50.
			this.m_LabelSpeed.Location = new Point(10, this.m_ComboBoxScanFormat.Bottom + 2);
			this.m_LabelSpeed.Size = new Size(40, 23);
			this.m_LabelSpeed.TextAlign = ContentAlignment.MiddleLeft;
			this.m_LabelSpeed.Text = ResObj.Instance.GetString("ID_ModuleXYScan_Speed");

			//
			// m_ComboBoxSpeed
			//
			this.m_ComboBoxSpeed = new LMSComboBox();
			this.m_ComboBoxSpeed.Name = "m_ComboBoxSpeed";
			this.m_ComboBoxSpeed.ReadOnly = true;
			this.m_ComboBoxSpeed.Location = new Point(this.m_LabelSpeed.Right + 5, this.m_ComboBoxScanFormat.Bottom + 2);
			this.m_ComboBoxSpeed.Size = new Size(100, 23);
			this.m_ComboBoxSpeed.SelectionChangeComitted += new System.EventHandler(this.m_ComboBoxSpeed_SelectedIndexChanged);
			this.m_EnablerSpeed = new ScanDependentEnabler(this.m_ComboBoxSpeed);

			this.m_SpeedList = new ArrayList();

			//
			// Add controls to this panel
			//
			this.Controls.Add(this.m_LabelSpeed);
			this.Controls.Add(this.m_ComboBoxSpeed);

		}

		protected void CreateControlsBiDirX()
		{
			//
			// m_CheckBoxBiDirX
			//
			this.m_CheckBoxBiDirX = new LMSCheckBox();
			this.m_CheckBoxBiDirX.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
			this.m_CheckBoxBiDirX.Name = "m_CheckBoxBiDirX.Name";
			// Placed 20 px right of the speed combo and 3 px lower, for example at (175, 53), so
			// it lines up with the combo's text.
			this.m_CheckBoxBiDirX.Location = new Point(this.m_ComboBoxSpeed.Right + 20, this.m_ComboBoxSpeed.Top + 3);
			this.m_CheckBoxBiDirX.Width = 100;
			this.m_CheckBoxBiDirX.CheckedChanged += new System.EventHandler(this.m_CheckBoxBiDirX_CheckedChanged);
			this.m_CheckBoxBiDirX.Text = ResObj.Instance.GetString("ID_ModuleSetupImageParams_BiDirX");
			this.m_EnablerBiDirX = new ScanDependentEnabler(this.m_CheckBoxBiDirX);

			//
			// m_LabelPhaseX
			//
			this.m_LabelPhaseX = new LMSLabel();
			this.m_LabelPhaseX.Name = "m_FrameLabelPhaseX";
			this.m_LabelPhaseX.Anchor = ((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right));
			// The phase X label, text box and trackbar share one row below the check box; the
			// label starts hidden.
			this.m_LabelPhaseX.Location = new Point(10, this.m_CheckBoxBiDirX.Bottom + 4);
			this.m_LabelPhaseX.Size = new Size(80, 30);
			this.m_LabelPhaseX.Text = ResObj.Instance.GetString("ID_ModuleSetupImageParams_PhaseCorX");
			this.m_LabelPhaseX.TextAlign = ContentAlignment.MiddleLeft;
			this.m_LabelPhaseX.Visible = false;

			//
			// m_TextBoxPhaseX
			//
			this.m_TextBoxPhaseX = new RALVONOTextBox();
			this.m_TextBoxPhaseX.Name = "m_TextBoxPhaseX";
			this.m_TextBoxPhaseX.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			this.m_TextBoxPhaseX.Location = new Point(this.ClientRectangle.Right - 10, this.m_CheckBoxBiDirX.Bottom + 4);
			this.m_TextBoxPhaseX.Size = new Size(40, 20);
			this.m_TextBoxPhaseX.TextAlign = HorizontalAlignment.Right;
			this.m_TextBoxPhaseX.Text = "0";
			this.m_TextBoxPhaseX.TextSubmitted += new System.EventHandler(this.m_TextBoxPhaseX_TextSubmitted);
			
			//
			// m_TrackBarPhaseX
			//
			this.m_TrackBarPhaseX = new RALVONOTrackBar();
			this.m_TrackBarPhaseX.Name = "m_TrackBarPhaseX";
			this.m_TrackBarPhaseX.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			this.m_TrackBarPhaseX.Location = new Point(this.m_LabelPhaseX.Right + 5, this.m_CheckBoxBiDirX.Bottom + 4);
			// The trackbar takes the width left after the label and text box plus 15 px. With a
			// panel width of 300 and a label ending at 90, that is 300 - 90 - 40 - 15 = 155. Its
			// range is -100 to 100, starting at 0.
			this.m_TrackBarPhaseX.Size = new Size(this.Width - this.m_LabelPhaseX.Right - this.m_TextBoxPhaseX.Width - 15, 32);
			this.m_TrackBarPhaseX.Minimum = -100;
			this.m_TrackBarPhaseX.Maximum = 100;
			this.m_TrackBarPhaseX.SmallChange = 1;
			this.m_TrackBarPhaseX.TickFrequency = 10;
			this.m_TrackBarPhaseX.Value = 0;
			this.m_TrackBarPhaseX.ValueChanged += new System.EventHandler(this.m_TrackBarPhaseX_ValueChanged);

			//
			// Add controls to this panel
			//
			this.Controls.Add(this.m_LabelPhaseX);
			this.Controls.Add(this.m_TrackBarPhaseX);
			this.Controls.Add(this.m_TextBoxPhaseX);
			this.Controls.Add(this.m_CheckBoxBiDirX);
		}
		
		protected void CreateControlsPhaseFLIM()
		{
			//
			// m_LabelPhaseSMD
			//
			this.m_LabelPhaseSMD = new LMSLabel();
			this.m_LabelPhaseSMD.Name = "m_LabelPhaseSMD";
			this.m_LabelPhaseSMD.Anchor = ((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right));
			// Unlike the phase X row, the FLIM label gets its own line under the phase X trackbar,
			// and its text box and trackbar go one line further down, at the label's bottom plus
			// 4. The label starts hidden.
			this.m_LabelPhaseSMD.Location = new Point(10, this.m_TrackBarPhaseX.Bottom + 4);
			this.m_LabelPhaseSMD.Size = new Size(90, 35);
			this.m_LabelPhaseSMD.Text = ResObj.Instance.GetString("ID_ModuleSetupImageParams_PhaseCorFLIM");
			this.m_LabelPhaseSMD.TextAlign = ContentAlignment.MiddleLeft;
			this.m_LabelPhaseSMD.Visible = false;

			//
			// m_TextBoxPhaseSMD
			//
			this.m_TextBoxPhaseSMD = new RALVONOTextBox();
			this.m_TextBoxPhaseSMD.Name = "m_TextBoxPhaseSMD";
			this.m_TextBoxPhaseSMD.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			this.m_TextBoxPhaseSMD.Location = new Point(this.ClientRectangle.Right - 10, this.m_LabelPhaseSMD.Bottom + 4);
			this.m_TextBoxPhaseSMD.Size = new Size(40, 20);
			this.m_TextBoxPhaseSMD.TextAlign = HorizontalAlignment.Right;
			this.m_TextBoxPhaseSMD.Text = "0";
			this.m_TextBoxPhaseSMD.TextSubmitted += new System.EventHandler(this.m_TextBoxPhaseSMD_TextSubmitted);
			//
			// m_TrackBarPhaseSMD
			//
			this.m_TrackBarPhaseSMD = new RALVONOTrackBar();
			this.m_TrackBarPhaseSMD.Name = "m_TrackBarPhaseSMD";
			this.m_TrackBarPhaseSMD.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			this.m_TrackBarPhaseSMD.Location = new Point(this.m_LabelPhaseSMD.Right + 5, this.m_LabelPhaseSMD.Bottom + 4);
			// Same width rule as the phase X trackbar, but measured from the wider 90 px label.
			this.m_TrackBarPhaseSMD.Size = new Size(this.Width - this.m_LabelPhaseSMD.Right - this.m_TextBoxPhaseSMD.Width - 15, 32);
			this.m_TrackBarPhaseSMD.Minimum = -100;
			this.m_TrackBarPhaseSMD.Maximum = 100;
			this.m_TrackBarPhaseSMD.SmallChange = 1;
			this.m_TrackBarPhaseSMD.TickFrequency = 10;
			this.m_TrackBarPhaseSMD.Value = 0;
			this.m_TrackBarPhaseSMD.ValueChanged += new System.EventHandler(this.m_TrackBarPhaseSMD_ValueChanged);

			//
			// Add controls to this panel
			//
			this.Controls.Add(this.m_LabelPhaseSMD);
			this.Controls.Add(this.m_TextBoxPhaseSMD);
			this.Controls.Add(this.m_TrackBarPhaseSMD);
		}

		private void m_TextBoxPhaseSMD_TextSubmitted(object sender, EventArgs e)
		{
			try
			{
				double uiVal = Convert.ToDouble(m_TextBoxPhaseSMD.Text);
				double dPhaseMin = (double)HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.PhaseSMDMin.Get();
				double dPhaseMax = (double)HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.PhaseSMDMax.Get();
				{
					uiVal = Math.Min(dPhaseMax, uiVal);
					uiVal = Math.Max(dPhaseMin, uiVal);
				}
				HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.PhaseSMD.Set(uiVal);
				m_Observer.Update();
				UpdatePhaseFLIMControls();
			}
			catch (Exception ex)
			{
				// A parse failure, or any failing hardware call, ends here: the value is not sent
				// and the text box shows a validation message.
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception: " + ex.Message);
				m_TextBoxPhaseSMD.ShowValidationMessage("Sorry, this is not a valid number.");
			}
		}

		private void m_TrackBarPhaseSMD_ValueChanged(object sender, EventArgs e)
		{
			try
			{
				// Divides the trackbar position by m_dPhaseFLIMFactor to get the phase and sends
				// it to the hardware unchanged. Only the text box copy is rounded to two decimals;
				// Math.Round uses banker's rounding, so 0.125 shows as 0.12.
				double val = this.m_TrackBarPhaseSMD.Value / this.m_dPhaseFLIMFactor;
				HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.PhaseSMD.Set(val);
				m_TextBoxPhaseSMD.Text = Convert.ToString(Math.Round(val, 2));
				m_TextBoxPhaseSMD.Update();
				m_Observer.Update();
			}
			catch (Exception exc)
			{
				// On failure the error is traced and a message box is shown, while the text box
				// keeps its earlier value.
				DebugSystem.Trace(exc.ToString());
				Console.WriteLine("Exception :" + exc.Message);
				RALVONOMessageBox.Show("Sorry, this is not a valid number.");
			}
		}
    }
}
