/*
 * Builds and wires three groups of controls on the XY scan panel: the motorized correction ring, a
 * 3 x 3 panning toolbar, and the zoom label, track bar and edit box. Each correction-ring value
 * handler turns its control's value into a real position and writes it to CurrentMotCorrPos on the
 * hardware server root. It then calls m_Observer.Update and UpdateMotCorrRingValue so the display
 * follows the new state. Set and Go to share m_dMotCorrRefPos with the objective list entry at the
 * current nosepiece slot: Set writes it there and Go to reads it back and moves to it. The create
 * methods size and place controls from other controls, so those controls must already exist when
 * they run.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.GUI;
using VelmeTro.SubControls;
using SoftwarePatterns;

using System.Collections.Generic;

using System.Xml.Serialization;


namespace LASLife.Modules
{
	// This module provides a slider for setting the zoom scales used in LAS.
	public partial class ModuleXYScan : LMSControlPanel
	{
		#region MOTORIZED CORRECTION RING

		/// <summary>
		/// Creates the correction-ring labels, numeric field, text box, track bar, Set and Go to
		/// buttons and saved-position label, and hooks their handlers. m_LabelRotation,
		/// m_ComboBoxPinholeUnit and m_TrackBarPinhole are read for placement, so they must be
		/// created before this method runs or a null reference follows. The hidden controls stay
		/// hidden until hardware initialisation shows them.
		/// </summary>
		protected void CreateControlsMotCorrRing()
		{
			m_LabelMotCorrRing = new LMSLabel();
			m_LabelMotCorrRing.Name = "m_LabelMotCorrRing";
			m_LabelMotCorrRing.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			// The vertical position hangs off m_LabelRotation.Bottom, so this row follows the
			// rotation row when that label moves.
			m_LabelMotCorrRing.Location = new System.Drawing.Point(10, m_LabelRotation.Bottom + 20);
			m_LabelMotCorrRing.Size = new System.Drawing.Size(90, 20);
			m_LabelMotCorrRing.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleXYScan_MotCorrName");
			m_LabelMotCorrRing.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelMotCorrRing.Visible = false;	// visibility controlled by HW init

			m_LabelMotCorrMin = new LMSLabel();
			m_LabelMotCorrMin.Name = "m_LabelMotCorrMin";
			m_LabelMotCorrMin.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			m_LabelMotCorrMin.Location = new System.Drawing.Point(10, m_LabelRotation.Bottom + 10);
			m_LabelMotCorrMin.Size = new System.Drawing.Size(70, 15);
			m_LabelMotCorrMin.Text = "t- / T+";
			m_LabelMotCorrMin.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			m_LabelMotCorrMin.Visible = false;	// visibility controlled by HW init

			m_LabelMotCorrMax = new LMSLabel();
			m_LabelMotCorrMax.Name = "m_LabelMotCorrMax";
			m_LabelMotCorrMax.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			m_LabelMotCorrMax.Location = new System.Drawing.Point(10, m_LabelRotation.Bottom + 10);
			m_LabelMotCorrMax.Size = new System.Drawing.Size(70, 20);
			m_LabelMotCorrMax.Text = "t+ / T-";
			m_LabelMotCorrMax.TextAlign = System.Drawing.ContentAlignment.BottomRight;
			m_LabelMotCorrMax.Visible = false;	// visibility controlled by HW init

			//
			// Numeric up down  [0.00]
			//
			m_NumUpDownMotCorrRing = new LMSNumericUpDown();
			m_NumUpDownMotCorrRing.Name = "m_NumUpDownMotCorrRing";
			m_NumUpDownMotCorrRing.Hexadecimal = false;
			m_NumUpDownMotCorrRing.Increment = (decimal)(0.1);
			// Minimum, Maximum and the 0.1 step with two decimals define the range the numeric
			// field can offer until configuration values replace them.
			m_NumUpDownMotCorrRing.Minimum = (decimal)0.0;		// init later from cfg
			m_NumUpDownMotCorrRing.Maximum = (decimal)100.0;	// init later from cfg
			m_NumUpDownMotCorrRing.DecimalPlaces = 2;
			m_NumUpDownMotCorrRing.Location = new System.Drawing.Point(this.ClientRectangle.Right - 10, m_LabelMotCorrRing.Bottom + 4);
			m_NumUpDownMotCorrRing.Size = new System.Drawing.Size(60, 20);
			m_NumUpDownMotCorrRing.TextSubmitted += new System.EventHandler(this.m_NumUpDownMotCorrRing_TextSubmitted);
			// Both TextSubmitted and ValueChanged route to the same handler, so typing a value and
			// stepping with the arrows both end in a hardware write.
			m_NumUpDownMotCorrRing.ValueChanged += new System.EventHandler(this.m_NumUpDownMotCorrRing_TextSubmitted);

			//
			// Text field  [0]
			//
			m_TextBoxMotCorrRing = new RALVONOTextBox();
			m_TextBoxMotCorrRing.Name = "m_TextBoxMotCorrRing";
			m_TextBoxMotCorrRing.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left);
			m_TextBoxMotCorrRing.Location = new System.Drawing.Point(this.ClientRectangle.Right - 10, m_LabelMotCorrRing.Bottom + 4);
			m_TextBoxMotCorrRing.Size = new System.Drawing.Size(40, 20);
			m_TextBoxMotCorrRing.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// The text box starts at "0", which its submit handler clamps and writes like any
			// other typed value.
			m_TextBoxMotCorrRing.Text = "0";
			m_TextBoxMotCorrRing.TextSubmitted += new EventHandler(m_TextBoxMotCorrRing_TextSubmitted);

			//
			// Track bar  t / T- // t / T+
			//
			m_TrackBarMotCorrRing = new RALVONOTrackBar();
			m_TrackBarMotCorrRing.Name = "m_TrackBarMotCorrRing";
			m_TrackBarMotCorrRing.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left);
			m_TrackBarMotCorrRing.Location = new System.Drawing.Point(m_LabelMotCorrRing.Right + 5, m_LabelMotCorrRing.Bottom + 4);
			// The track bar fills the width left after the label, the text box and a 15 pixel
			// margin. For example, a panel 300 wide with the label ending at 100 and a 40 wide
			// text box gives 300 - 100 - 40 - 15 = 145.
			m_TrackBarMotCorrRing.Size = new System.Drawing.Size(base.Width - m_LabelMotCorrRing.Right - m_TextBoxMotCorrRing.Width - 15, 32);
			// The track bar works in integer steps from -100 to 100. Its handler divides the step
			// by m_nMotCorrScaleFactor to get the real ring position.
			m_TrackBarMotCorrRing.Minimum = -100;
			m_TrackBarMotCorrRing.Maximum = 100;
			m_TrackBarMotCorrRing.SmallChange = 1;	   // minimal value change due to arrow key press
			m_TrackBarMotCorrRing.TickFrequency = 20;  // tick marks every 20 steps
			m_TrackBarMotCorrRing.Value = 0;
			m_TrackBarMotCorrRing.ValueChanged += new EventHandler(m_TrackBarMotCorrRing_ValueChanged);

			//
			// Pushbutton "Set"
			//
			m_ButtonMotCorrSet = new RALVONOPushButton();
			m_ButtonMotCorrSet.Name = "m_ButtonMotCorrSet";
			m_ButtonMotCorrSet.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left);
			m_ButtonMotCorrSet.FixButtonSize = ButtonSize.Small;
			// Both buttons take their width from the pinhole unit combo box and sit just right of
			// it, below the pinhole track bar.
			m_ButtonMotCorrSet.Width = m_ComboBoxPinholeUnit.Width;
			m_ButtonMotCorrSet.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleXYScan_MotCorrSet");
			m_ButtonMotCorrSet.Location = new System.Drawing.Point(m_ComboBoxPinholeUnit.Right +8, m_TrackBarPinhole.Bottom+5);
			m_ButtonMotCorrSet.Visible = true;
			m_ButtonMotCorrSet.Enabled = true;
			m_ButtonMotCorrSet.Click += new EventHandler(m_ButtonMotCorrSet_Click);

			//
			// Pushbutton "Go to"
			//
			m_ButtonMotCorrGoTo = new LMSButton();
			m_ButtonMotCorrGoTo.Name = "m_ButtonMotCorrGoTo";
			m_ButtonMotCorrGoTo.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left);
			m_ButtonMotCorrGoTo.FixButtonSize = ButtonSize.Small;
			m_ButtonMotCorrGoTo.Width = m_ComboBoxPinholeUnit.Width;
			m_ButtonMotCorrGoTo.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleXYScan_MotCorrGoTo");
			m_ButtonMotCorrGoTo.Location = new System.Drawing.Point(m_ComboBoxPinholeUnit.Right + 8, m_TrackBarPinhole.Bottom + 5);
			m_ButtonMotCorrGoTo.Visible = true;
			m_ButtonMotCorrGoTo.Enabled = true;
			m_ButtonMotCorrGoTo.Click += new EventHandler(m_ButtonMotCorrGoTo_Click);

			//
			// test label for display of saved position value
			//
			m_LabelMotCorrSavedPos = new LMSLabel();
			m_LabelMotCorrSavedPos.Name = "m_LabelMotCorrSavedPos";
			m_LabelMotCorrSavedPos.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			m_LabelMotCorrSavedPos.Location = new System.Drawing.Point(10, m_LabelRotation.Bottom + 10);
			m_LabelMotCorrSavedPos.Size = new System.Drawing.Size(90, 20);
			m_LabelMotCorrSavedPos.Text = "";
			m_LabelMotCorrSavedPos.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelMotCorrSavedPos.Visible = false;     // visibility controlled by HW init

			base.Controls.Add(m_LabelMotCorrRing);
			base.Controls.Add(m_LabelMotCorrMin);
			base.Controls.Add(m_LabelMotCorrMax);
			base.Controls.Add(m_NumUpDownMotCorrRing);
			base.Controls.Add(m_TrackBarMotCorrRing);
			base.Controls.Add(m_ButtonMotCorrSet);
			base.Controls.Add(m_ButtonMotCorrGoTo);
			base.Controls.Add(m_LabelMotCorrSavedPos);

		}

		//
		// Motorized correction ring
		//
		private void m_TextBoxMotCorrRing_TextSubmitted(object sender, System.EventArgs e)
		{
			try
			{
				double dTextFieldValue = System.Convert.ToDouble(m_TextBoxMotCorrRing.Text);

				// The limits are stored as integers scaled by m_nMotCorrScaleFactor and are
				// divided back to real units here. For example, a minimum of -100, a maximum of
				// 100 and a factor of 10 give limits of -10.0 and 10.0.
				double dMin = (double)m_nMotCorrRingMin / (double)m_nMotCorrScaleFactor;
				double dMax = (double)m_nMotCorrRingMax / (double)m_nMotCorrScaleFactor;

				//	
				// limit both 
				//
				dTextFieldValue = Math.Min(dMax, dTextFieldValue);
				// Min against dMax then Max against dMin clamps the typed value into the range.
				// With limits of -10.0 and 10.0, an entry of 12.5 becomes 10.0 and -15 becomes
				// -10.0.
				dTextFieldValue = Math.Max(dMin, dTextFieldValue);

				// The clamped value goes to the hardware server. The GUI refresh below runs only
				// if this call returns without throwing.
				HWServerConnection.ServerStateNode_Root.Instance.Microscope.CurrentMotCorrPos.Set(dTextFieldValue);

				//
				// Update GUI
				//
				m_Observer.Update();
				// After observers are notified, UpdateMotCorrRingValue refreshes this module's own
				// correction-ring display from the new state.
				UpdateMotCorrRingValue();
			}
			catch (Exception te)
			{
				// Any exception, whether from parsing, the server write or the refresh, is traced
				// and written to the console. The user then sees the validation message on the
				// text box.
				DebugSystem.Trace(te.ToString());
				Console.WriteLine("Exception: " + te.Message);
				m_TextBoxMotCorrRing.ShowValidationMessage("Sorry, this is not a valid number.");
			}
		}

		private void m_NumUpDownMotCorrRing_TextSubmitted(object sender, System.EventArgs e)
		{
			try
			{
				// The numeric field keeps its value inside its own Minimum and Maximum, so this
				// handler does no extra clamping before the write.
				double dNumFieldValue = (double)m_NumUpDownMotCorrRing.Value;

				HWServerConnection.ServerStateNode_Root.Instance.Microscope.CurrentMotCorrPos.Set(dNumFieldValue);

				//
				// Update GUI
				//
				m_Observer.Update();
				UpdateMotCorrRingValue();
			}
			catch (Exception te)
			{
				DebugSystem.Trace(te.ToString());
				Console.WriteLine("Exception :" + te.Message);
				RALVONOMessageBox.Show("Sorry, this is not a valid number.");
			}
		}

		private void m_TrackBarMotCorrRing_ValueChanged(object sender, System.EventArgs e)
		{
			try
			{
				//
				// Calculate back from integer position to real one.
				//
				double dPos = (double)m_TrackBarMotCorrRing.Value / (double)m_nMotCorrScaleFactor;

				// The track bar step is divided by the scale factor before the write. For example,
				// step 35 with a factor of 10 sets position 3.5.
				HWServerConnection.ServerStateNode_Root.Instance.Microscope.CurrentMotCorrPos.Set(dPos);

				//
				// Update GUI
				//
				m_Observer.Update();
				UpdateMotCorrRingValue();
			}
			catch (Exception te)
			{
				DebugSystem.Trace(te.ToString());
				Console.WriteLine("Exception :" + te.Message);
				RALVONOMessageBox.Show("Sorry, this is not a valid number.");
			}
		}

		//
		// "Set" / "Reset" pressbutton
		// In "Reset" mode, it toggles only the visual state,
		// not the reference value saved in the objective list!
		//
		private void m_ButtonMotCorrSet_Click(object sender, EventArgs e)
		{
			try
			{
				string sSavedValueString = "";	// empty string

				// The button's Checked state selects the branch. When checked, the current
				// hardware position becomes the reference and the button offers Reset. Otherwise
				// the reference is cleared and the button offers Set again.
				if (this.m_ButtonMotCorrSet.Checked == true)
				{
					//
					// get value, save it in ObjectiveInfo, display it
					//
					double value = HWServerConnection.ServerStateNode_Root.Instance.Microscope.CurrentMotCorrPos.Value;

					m_dMotCorrRefPos = value;

					// The saved-position label shows the reference rounded to two decimals, so
					// 3.14159 is displayed as 3.14. In the reset branch the string stays empty,
					// which clears the label.
					sSavedValueString = System.Math.Round(m_dMotCorrRefPos, 2).ToString();
					m_ButtonMotCorrSet.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleXYScan_MotCorrReset");
				}
				else
				{
					// The value -1 serves as the "no reference" marker. m_ButtonMotCorrGoTo_Click
					// moves only when another reference is stored, negative ones included.
					m_dMotCorrRefPos = -1;
					m_ButtonMotCorrSet.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleXYScan_MotCorrSet"); ;
				}

				//
				// save in objective list
				//
				// access the objective nosepiece list and
				// Saves the values with the current objective 
				uint uActSlotPosition = HWServerConnection.ServerStateNode_Root.Instance.Microscope.SlotPosition.Value;
				// The reference, or the -1 marker, is stored on the objective at the current
				// nosepiece slot. If the slot index is not below the list count, no objective is
				// updated and only m_dMotCorrRefPos changes.
				HWServerConnection.ServerStateNode_ObjectiveList objectives = HWServerConnection.ServerStateNode_Root.Instance.Microscope.ObjectiveList;
				if ((uActSlotPosition >= 0) && (uActSlotPosition < objectives.Count))
				{
					// get current objective
					HWServerConnection.ServerStateNode_ObjectiveInfo objective = objectives[(int)uActSlotPosition] as HWServerConnection.ServerStateNode_ObjectiveInfo;

					// Objective already in the list => we can update the information
					objective.MotCorrRefPos.Value = m_dMotCorrRefPos;
				}

				//
				// GUI update
				//
				m_Observer.Update();

				//
				// Display STORED SAVED VALUE !
				//
				m_LabelMotCorrSavedPos.Text = sSavedValueString;

				// The saved-position label is set before the ring display is refreshed, so both
				// reflect the same click.
				UpdateMotCorrRingValue();
			}
			catch (Exception te)
			{
				DebugSystem.Trace(te.ToString());
				Console.WriteLine("Exception :" + te.Message);
				RALVONOMessageBox.Show("Sorry, this is not a valid number.");
			}
		}

		//
		// Go to the saved reference position
		//
		private void m_ButtonMotCorrGoTo_Click(object sender, EventArgs e)
		{
			try
			{
				//
				// get latest stored saved value from objective list
				//
				// Get the values of the current objective 
				uint uActSlotPosition = HWServerConnection.ServerStateNode_Root.Instance.Microscope.SlotPosition.Value;
				HWServerConnection.ServerStateNode_ObjectiveList objectives = HWServerConnection.ServerStateNode_Root.Instance.Microscope.ObjectiveList;
				if ((uActSlotPosition >= 0) && (uActSlotPosition < objectives.Count))
				{
					// get information of current objective
					HWServerConnection.ServerStateNode_ObjectiveInfo objective = objectives[(int)uActSlotPosition] as HWServerConnection.ServerStateNode_ObjectiveInfo;
					// This overwrites m_dMotCorrRefPos, so after a nosepiece change the Set branch
					// state and this field can describe different objectives.
					m_dMotCorrRefPos = objective.MotCorrRefPos.Value;
				}

				//
				// actually do a move
				//
				if (m_dMotCorrRefPos != -1)
				{
					// Moving to the reference uses the same hardware write path as the value
					// controls, followed by the observer notification.
					HWServerConnection.ServerStateNode_Root.Instance.Microscope.CurrentMotCorrPos.Set(m_dMotCorrRefPos);
					m_Observer.Update();
				}

				// The ring display is refreshed even when no move happened, so it always shows the
				// current hardware position after the click.
				UpdateMotCorrRingValue();
			}
			catch (Exception te)
			{
				DebugSystem.Trace(te.ToString());
				Console.WriteLine("Exception :" + te.Message);
				RALVONOMessageBox.Show("Sorry, this is not a valid number.");
			}
		}
		#endregion MOTORIZED CORRECTION RING
		
		#region PANNING TOOLBAR
		/// <summary>
		/// Builds the panning toolbar with eight direction buttons around a centre button. All of
		/// them raise the toolbar's single ButtonClick event handled by
		/// m_ToolBarPanning_ButtonClick.
		/// </summary>
		protected void CreateToolBoxPanning()
		{
			//
			// Toolbar with buttons
			//
			ToolBarBtn btnPanNW = new ToolBarBtn();
			ToolBarBtn btnPanN = new ToolBarBtn();
			ToolBarBtn btnPanNE = new ToolBarBtn();

			ToolBarBtn btnPanW = new ToolBarBtn();
			ToolBarBtn btnPanCentre = new ToolBarBtn();
			ToolBarBtn btnPanE = new ToolBarBtn();

			ToolBarBtn btnPanSW = new ToolBarBtn();
			ToolBarBtn btnPanS = new ToolBarBtn();
			ToolBarBtn btnPanSE = new ToolBarBtn();

			m_ToolBarPanning = new LMSToolBar();
			m_ToolBarPanning.Name = "m_ToolBarPanning";

			// The buttons are listed row by row from top-left to bottom-right and added both as
			// toolbar buttons and as child controls. This order matches the 3 x 3 grid set by
			// Columns and Rows below.
			m_ToolBarPanning.Buttons.AddRange(new ToolBarBtn[] { btnPanNW, btnPanN, btnPanNE, btnPanW, btnPanCentre, btnPanE, btnPanSW, btnPanS, btnPanSE });
			m_ToolBarPanning.Controls.AddRange(new ToolBarBtn[] { btnPanNW, btnPanN, btnPanNE, btnPanW, btnPanCentre, btnPanE, btnPanSW, btnPanS, btnPanSE });
			m_ToolBarPanning.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			// The toolbar is anchored to the right edge and placed 100 pixels in from it.
			// CreateTrackBarZoom later reads this location, so this method must run first.
			m_ToolBarPanning.Location = new System.Drawing.Point(this.ClientRectangle.Right - 100, 110);
			m_ToolBarPanning.Size = new System.Drawing.Size(110, 101);
			m_ToolBarPanning.Columns = 3;
			m_ToolBarPanning.Rows = 3;
			m_ToolBarPanning.ButtonClick += new EventHandler(m_ToolBarPanning_ButtonClick);
			m_ToolBarPanning.ButtonSize = ToolBarBtnSize.Big;


			//
			// upper left
			//
			btnPanNW.Image = (System.Drawing.Image)ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_ARROWUPLEFT_24x24");
			// Each button's Tag carries its BRABETIX.EDirection value. This is the only per-button
			// data besides the image that the shared click handler can tell the buttons apart by.
			btnPanNW.Tag = BRABETIX.EDirection.eTopLeft;
			btnPanNW.PermanentClick = true;
			// All eight arrow buttons use permanent click with the same m_nPanPermanentInterval,
			// so they all repeat at one rate.
			btnPanNW.PermanentClickInterval = m_nPanPermanentInterval;
			btnPanNW.BtnSize = ToolBarBtnSize.Big;

			//
			// upper
			//
			btnPanN.Image = (System.Drawing.Image)ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_ARROWUP_24x24");
			btnPanN.Tag = BRABETIX.EDirection.eTop;
			btnPanN.PermanentClick = true;
			btnPanN.PermanentClickInterval = m_nPanPermanentInterval;
			btnPanN.BtnSize = ToolBarBtnSize.Big;

			//
			// upper right
			//
			btnPanNE.Image = (System.Drawing.Image)ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_ARROWUPRIGHT_24x24");
			btnPanNE.Tag = BRABETIX.EDirection.eTopRight;
			btnPanNE.PermanentClick = true;
			btnPanNE.PermanentClickInterval = m_nPanPermanentInterval;
			btnPanNE.BtnSize = ToolBarBtnSize.Big;

			//
			// left
			//
			btnPanW.Image = (System.Drawing.Image)ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_ARROWLEFT_24x24");
			btnPanW.PermanentClick = true;
			btnPanW.PermanentClickInterval = m_nPanPermanentInterval;
			btnPanW.Tag = BRABETIX.EDirection.eLeft;
			btnPanW.BtnSize = ToolBarBtnSize.Big;

			//
			// center
			//
			btnPanCentre.Image = (System.Drawing.Image)ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_CENTER_24x24");
			// The centre button carries the centre direction and has no repeat click, so a single
			// press ends the panning.
			btnPanCentre.Tag = BRABETIX.EDirection.eCenter;
			btnPanCentre.BtnSize = ToolBarBtnSize.Big;

			//
			// right
			//
			btnPanE.Image = (System.Drawing.Image)ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_ARROWRIGHT_24x24");
			btnPanE.Tag = BRABETIX.EDirection.eRight;
			btnPanE.PermanentClick = true;
			btnPanE.PermanentClickInterval = m_nPanPermanentInterval;
			btnPanE.BtnSize = ToolBarBtnSize.Big;

			//
			// lower left
			//
			btnPanSW.Image = (System.Drawing.Image)ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_ARROWDOWNLEFT_24x24");
			btnPanSW.Tag = BRABETIX.EDirection.eBottomLeft;
			btnPanSW.PermanentClick = true;
			btnPanSW.PermanentClickInterval = m_nPanPermanentInterval;
			btnPanSW.BtnSize = ToolBarBtnSize.Big;

			//
			// bottom
			//
			btnPanS.Image = (System.Drawing.Image)ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_ARROWDOWN_24x24");
			btnPanS.Tag = BRABETIX.EDirection.eBottom;
			btnPanS.PermanentClick = true;
			btnPanS.PermanentClickInterval = m_nPanPermanentInterval;
			btnPanS.BtnSize = ToolBarBtnSize.Big;

			//
			// lower right
			//
			btnPanSE.Image = (System.Drawing.Image)ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_ARROWDOWNRIGHT_24x24");
			btnPanSE.Tag = BRABETIX.EDirection.eBottomRight;
			btnPanSE.PermanentClick = true;
			btnPanSE.PermanentClickInterval = m_nPanPermanentInterval;
			btnPanSE.BtnSize = ToolBarBtnSize.Big;

			// Only the toolbar is added to the panel; the buttons reach the screen as its
			// children.
			base.Controls.Add(m_ToolBarPanning);
		}

		#endregion PANNING TOOLBAR

		#region ZOOM
		/// <summary>
		/// Creates the zoom label, the zoom track bar and the zoom edit box, and hooks the track
		/// bar and edit box handlers.
		/// </summary>
		protected void CreateTrackBarZoom()
		{
			//
			// Label
			//
			m_LabelZoomFactor = new LMSLabel();
			m_LabelZoomFactor.Name = "m_LabelZoomFactor";
			m_LabelZoomFactor.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left);
			m_LabelZoomFactor.Location = new System.Drawing.Point(10, 85);
			m_LabelZoomFactor.Size = new System.Drawing.Size(0, 0);
			m_LabelZoomFactor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LabelZoomFactor.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleXYScan_ZoomFactor");

			//
			// Scaleable track bar
			//
			m_TrackBarZoom = new RALVONOTrackBar();
			m_TrackBarZoom.Name = "m_TrackBarZoom";
			m_TrackBarZoom.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left);
			m_TrackBarZoom.Location = new System.Drawing.Point(10, 85);
			// The track bar width runs from x = 10 up to the panning toolbar's left edge.
			// m_ToolBarPanning must therefore already exist, or this line throws. For example, a
			// toolbar at x = 400 gives a width of 390.
			m_TrackBarZoom.Size = new System.Drawing.Size(m_ToolBarPanning.Location.X - 10, 45);
			m_TrackBarZoom.ValueChanged += new EventHandler(this.m_TrackBarZoom_ValueChanged);

			//
			// Edit box
			//
			m_TextBoxZoomFactor = new RALVONOTextBox();
			m_TextBoxZoomFactor.Name = "m_TextBoxZoomFactor";
			m_TextBoxZoomFactor.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left);
			// The edit box is placed 5 pixels right of the track bar, so its position depends on
			// the width computed just above.
			m_TextBoxZoomFactor.Location = new System.Drawing.Point(m_TrackBarZoom.Right + 5, 85);
			m_TextBoxZoomFactor.Size = new System.Drawing.Size(0, 0);
			m_TextBoxZoomFactor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			m_TextBoxZoomFactor.TextSubmitted += new EventHandler(this.m_TextBoxZoomFactor_TextSubmitted);
			// IsDoubleDigit is set on the edit box, whose submitted text goes to
			// m_TextBoxZoomFactor_TextSubmitted.
			m_TextBoxZoomFactor.IsDoubleDigit = true;

			base.Controls.Add(m_LabelZoomFactor);
			base.Controls.Add(m_TrackBarZoom);
			base.Controls.Add(m_TextBoxZoomFactor);
		} 
		#endregion ZOOM
	}
}
