/*
 * Keeps the XY scan panel in step with the hardware server's state tree and sends user edits back
 * into it. OnUpdateObserver asks m_Observer, entry by entry, whether a server or GUI node has
 * changed. Depending on the entry, it rebuilds ranges and item lists through the Init helpers or
 * refreshes shown values through the Update helpers. The control handlers work the other way
 * round: they write a chosen value to a server node, call m_Observer.Update(), and most then
 * finish with UpdateValues(). The motorized correction ring takes its limits from the objective at
 * the current slot position and shows its value on a track bar scaled by m_nMotCorrScaleFactor.
 */
using System;

namespace LASLife.Modules
{
	/// <summary>
	/// The observer class of the XYScan module
	/// </summary>
	public partial class ModuleXYScan : VelmeTro.GUI.LMSControlPanel
	{
		/// <summary>
		/// Called if there is new data in the Subject-Model, value is not null
		/// </summary>
		/// <param name="sender">Object sending the Event</param>
		/// <param name="e">Not used here</param>
		private void OnUpdateObserver(object sender, EventArgs e)
		{
			// Idle state of HW - Enable TextLabel control else Disable it
			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.CanDoConfocal))
			{
				// The node is read through Get() and cast to bool. It enables or disables the
				// whole panel, not just one control.
				bool canDoConfocal= (bool)HWServerConnection.ServerStateNode_Root.Instance.Confocal.CanDoConfocal.Get();
				this.Enabled = canDoConfocal;
			}

			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState))
			{
				// Only scan state values 0 and 1 allow the zoom-in check box; any other value
				// disables it.
				if ((HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState.Value == 0)
					|| (HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState.Value == 1))
				{
					this.m_CheckBoxZoomIn.Enabled = true;
				}
				else
				{
					this.m_CheckBoxZoomIn.Enabled = false;
				}
			}

			///////////////////////////////////////////
			// Scan format
			///////////////////////////////////////////
			// Use the observer to inspect if the scan specific parameters have changed
			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.FormatX) ||
				m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.FormatY) ||
				m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.FormatList) ||
				m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ImageSizeInfo.ImageSizeX) ||
				m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ImageSizeInfo.ImageSizeY) ||
				m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoFreeFormats))
			{
				// Any of these six entries can change the format list or free-format support. The
				// format combo box is therefore rebuilt before the shown values are refreshed.
				InitScanFormatControls();
				UpdateValues();
			}

			///////////////////////////////////////////
			// Scan speed
			///////////////////////////////////////////
			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.Speed) ||
				m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.SpeedList)||
				m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoFreeSpeeds))
			{
				// A change of the speed, the speed list or free-speed support rebuilds the speed
				// combo box and then refreshes the shown values.
				InitSpeedControls();
				UpdateValues();
			}

            ///////////////////////////////////////////
            // Scan field zoom
            ///////////////////////////////////////////
			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.ZoomMax) ||
				m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.ZoomMin))
            {
                // A new zoom range needs the zoom controls rebuilt before the values are
                // refreshed; the current zoom itself is handled further down.
                InitZoomControls();
                UpdateValues();
            }
            
            ///////////////////////////////////////////
            // Scan field rotation
            ///////////////////////////////////////////

			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.CanDoRotationAngle) ||
				m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.ScanRotationAngleMax) ||
				m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.ScanRotationAngleMin))
            {
                // A change of the range or of rotation support rebuilds the rotation controls. A
                // change of the angle alone, tested separately below, only refreshes them.
                InitScanFieldRotationControls();
            }
            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.ScanRotationAngle))
            {
                UpdateScanFieldRotationControls();
            }
            
			// Zoom-in capability, its enabled flag and the current zoom all lead to the same
			// refresh, so any one of them updates the zoom controls and values.
			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ZoomIn.CanDoZoomIn) ||
				m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.Zoom)||
				m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ZoomIn.EnableZoomIn))
            {
                UpdateZoomControls();
                UpdateValues();
            }
            ///////////////////////////////////////////
            // Line and frame average
            ///////////////////////////////////////////
			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.AverageLine))               
            {               
                // For averaging and accumulation, a changed value only refreshes the selection,
                // while a changed list rebuilds the combo box items. Both can happen in the same
                // pass.
                UpdateLineAverageControls();
            }
			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.AverageLineList))                
            {               
                InitLineAverageControl();
            }
            
			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.AverageFrame))               
            {               
                UpdateFrameAverageControls();
            }
			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.AverageFrameList))              
            {               
                InitFrameAverageControl();
            }            
            ///////////////////////////////////////////
            // Accumulation
            ///////////////////////////////////////////
			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.Accumulation))               
            {               
                UpdateAccumulationControls();
            }
			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.AccumulationList))               
            {               
                InitAccumulationControl();
            }
            
			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.LineAccu))               
            {               
                UpdateLineAccumulationControls();
            }
			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.MinLineAccu)
				|| m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.MaxLineAccu))               
            {               
                // Line accumulation uses a min/max pair instead of a list, and a change of either
                // bound rebuilds its control.
                InitLineAccumulationControl();
            }

            ///////////////////////////////////////////
            // Line and frame accumulation visibility based on the license data
            ///////////////////////////////////////////	
			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoLineAccu))
            {
				// The line accumulation, frame averaging and frame accumulation controls take
				// their visibility straight from the capability flags. Line averaging goes through
				// CheckLineAvgVisibility instead.
				m_ComboBoxLineAccu.Visible = HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoLineAccu.Value;
				m_LabelLineAccu.Visible = HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoLineAccu.Value;
            }
			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoAverageFrame))
            {
				m_ComboBoxFrameAvg.Visible = HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoAverageFrame.Value;
				m_LabelFrameAvg.Visible = HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoAverageFrame.Value;
            }
			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoAverageLine))
            {
                CheckLineAvgVisibility();
            }
			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoFrameAccu))
            {
				m_ComboBoxFrameAccu.Visible = HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoFrameAccu.Value;
				m_LabelFrameAccu.Visible = HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoFrameAccu.Value;
            }
            ///////////////////////////////////////////
            // Pinhole
            ///////////////////////////////////////////
			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeAU)
				|| m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.Pinhole))               
            {               
                // The pinhole is watched both in AU and in its other unit; a change in either
                // refreshes the same controls.
                UpdatePinholeControls();				
            }
			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeAUMax)
				|| m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeAUMin))               
            {               
                // A change of either range pair, in AU or in the other unit, rebuilds the pinhole
                // controls. If both pairs change in one pass, InitPinholeControls runs twice.
                InitPinholeControls();
            }
			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeMax)
				|| m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeMin))               
            {               
                InitPinholeControls();
            }
            ///////////////////////////////////////////
            // Bidirectional scan ("uni-directional scan")
            ///////////////////////////////////////////
			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.ScanDirectionX))
            {
                // The direction value and its capability flag both lead to the same refresh of the
                // bidirectional control.
                UpdateBiDirXControl();
            }
			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoScanDirectionX))
            {
                UpdateBiDirXControl();
            }
            ///////////////////////////////////////////
            // Phase settings
            ///////////////////////////////////////////
			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.PhaseX))
            {
                UpdatePhaseXControls();
            }
			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.PhaseSMD))
            {
                UpdatePhaseFLIMControls();
            }
			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FLIM.CurrentFLIMStep))
            {
                // A change of the current FLIM step re-lays out the panel instead of refreshing a
                // value.
                ResizeControls();
            }
			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.PhaseXMax) ||
				m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.PhaseXMin) ||
				m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.CanDoPhaseX))
            {
                // Range or capability changes rebuild the phase controls, while the value changes
                // above only refresh them.
                InitPhaseXControls();
            }
			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.PhaseSMDMax) ||
				m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.PhaseSMDMin) ||
				m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.CanDoPhaseSMD))
            {
                InitPhaseFLIMControls();
            }

            ///////////////////////////////////////////
            // Auto gain visibility
            ///////////////////////////////////////////
			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoAutoGain))
            {
                m_ButtonAutoGain.Visible = (bool)HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoAutoGain.Get();
                // Force recalculation of the tab-page position
                ResizeControls();
            }

            ///////////////////////////////////////////
            // Optical Z section control
            ///////////////////////////////////////////
			if (m_Observer.HasEntryChanged(GUISubject.GUISubjectNode.Instance.SectionThickness))
            {
                // The section thickness comes from the GUI-side subject node, not the hardware
                // server, but the same observer watches it.
                UpdateSectionThicknessControl();
            }
			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ZStackInfo.StepSize))
            {
                // A new Z-stack step size only needs the shown values refreshed.
                UpdateValues();
            }

            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Microscope.CurrentMotCorrPos))
            {
                // A new ring position only refreshes the shown value. A new slot position means a
                // different objective, so the limits are reloaded too.
                UpdateMotCorrRingValue();
            }

            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Microscope.SlotPosition))
            {
                UpdateMotCorrRing();
            }
		}

        /// <summary>
        /// Updates the MotCorr ring. This changes only when the objective change.
        /// </summary>
        protected void UpdateMotCorrRing()
        {
            // The defaults are "not applicable" with -1 bounds, so a slot outside the list leaves
            // the ring hidden and both bounds at -1.
            m_bMotCorrRingApplicable = false;
            m_nMotCorrRingMin = -1;
            m_nMotCorrRingMax = -1;

            // Update limits.
            uint objectiveToolState = HWServerConnection.ServerStateNode_Root.Instance.Microscope.SlotPosition.Value;
            HWServerConnection.ServerStateNode_ObjectiveList objectiveList = HWServerConnection.ServerStateNode_Root.Instance.Microscope.ObjectiveList;

            // The slot position is used directly as an index into the objective list. A value at
            // or beyond Count skips the lookup and keeps the defaults.
            if ((objectiveToolState >= 0) && (objectiveToolState < objectiveList.Count))
            {
                HWServerConnection.ServerStateNode_ObjectiveInfo objectiveInfo = (HWServerConnection.ServerStateNode_ObjectiveInfo)(object)objectiveList[(int)objectiveToolState];
                
                m_bMotCorrRingApplicable = objectiveInfo.IsMotCorrApplicable.Value;
                // The bounds are scaled to track bar integers, truncating toward zero. For
                // example, with a scale factor of 100 a minimum of -0.155 becomes -15.
                m_nMotCorrRingMin = (int)(objectiveInfo.MotCorrMin.Value * m_nMotCorrScaleFactor);
                m_nMotCorrRingMax = (int)(objectiveInfo.MotCorrMax.Value * m_nMotCorrScaleFactor);
                // The reference position is assigned only when the objective is found, so a slot
                // outside the list keeps whatever saved position was there before.
                m_dMotCorrRefPos = objectiveInfo.MotCorrRefPos.Value;
            }

            // The bounds are applied to both controls even when the ring is not applicable, so the
            // -1 defaults still reach them.
            m_TrackBarMotCorrRing.Maximum = m_nMotCorrRingMax;
            m_TrackBarMotCorrRing.Minimum = m_nMotCorrRingMin;
            // Ticks fall every 10 ring units expressed in bar steps; with a scale factor of 100
            // that is one tick every 1000 steps.
            m_TrackBarMotCorrRing.TickFrequency = 10 * m_nMotCorrScaleFactor;
            // The numeric box works in ring units, so the integer bounds are divided back by the
            // scale factor. A bar bound of -15 with factor 100 gives -0.15.
            m_NumUpDownMotCorrRing.Maximum = (decimal)((double)m_nMotCorrRingMax / (double)m_nMotCorrScaleFactor);
            m_NumUpDownMotCorrRing.Minimum = (decimal)((double)m_nMotCorrRingMin / (double)m_nMotCorrScaleFactor);

            // Each ring-related control follows the single applicability flag.
            m_TrackBarMotCorrRing.Visible = m_bMotCorrRingApplicable;
            m_NumUpDownMotCorrRing.Visible = m_bMotCorrRingApplicable;
            m_TextBoxMotCorrRing.Visible = m_bMotCorrRingApplicable;
            m_LabelMotCorrRing.Visible = m_bMotCorrRingApplicable;
            m_LabelMotCorrMin.Visible = m_bMotCorrRingApplicable;
            m_LabelMotCorrMax.Visible = m_bMotCorrRingApplicable;
            m_ButtonMotCorrSet.Visible = m_bMotCorrRingApplicable;
            m_ButtonMotCorrGoTo.Visible = m_bMotCorrRingApplicable;
            m_LabelMotCorrSavedPos.Visible = m_bMotCorrRingApplicable;

            // The value is refreshed only after the new limits are set, so the lower-bound clamp
            // in UpdateMotCorrRingValue uses the new Minimum. The layout is recomputed because
            // visibility may have changed.
            UpdateMotCorrRingValue();
            this.ResizeControls();
        }

        /// <summary>
        /// Updates the MotCorr ring.
        /// </summary>
        protected void UpdateMotCorrRingValue()
        {
            double dNewPos = (double)HWServerConnection.ServerStateNode_Root.Instance.Microscope.CurrentMotCorrPos.Value;
            // The hardware position is scaled to the track bar's integer units. A result below
            // the bar's Minimum is pinned to it instead of being passed on.
            int nIntPos = (int)(dNewPos * m_nMotCorrScaleFactor);
            if (nIntPos < m_TrackBarMotCorrRing.Minimum)
            {
                nIntPos = m_TrackBarMotCorrRing.Minimum;
            }

            m_TrackBarMotCorrRing.ValueWithoutEvent = nIntPos;
            // The numeric box and the text box show the unscaled position rounded to two decimals,
            // so 0.1234 shows as 0.12. The bar gets the truncated scaled integer instead.
            m_NumUpDownMotCorrRing.ValueWithoutEvent = (decimal)(Math.Round(dNewPos, 2));
            m_TextBoxMotCorrRing.Text = Math.Round(dNewPos, 2).ToString();

            // A reference position of -1 means none has been saved. In that case the button
            // offers "set" and Go To is disabled; otherwise it offers "reset" and shows the saved
            // value rounded to two decimals.
            if (m_dMotCorrRefPos != -1)
            {
                m_LabelMotCorrSavedPos.Text = Math.Round(m_dMotCorrRefPos, 2).ToString();
                m_ButtonMotCorrSet.Checked = true;
                m_ButtonMotCorrSet.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleXYScan_MotCorrReset");
                m_ButtonMotCorrGoTo.Enabled = true;
            }
            else
            {
                m_LabelMotCorrSavedPos.Text = "";
                m_ButtonMotCorrSet.Checked = false;
                m_ButtonMotCorrSet.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleXYScan_MotCorrSet");
                m_ButtonMotCorrGoTo.Enabled = false;
            }
        }



		#region Event Handler for changed parameters
		#region Line an Frame average
		/// <summary>
		/// The combobox Average Line index changed
		/// </summary>
		/// <param name="sender">The combobox</param>
		/// <param name="e">Not used here</param>
		private void m_ComboBoxLineAvg_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The combo index is used as the position in m_AverageLineList, so the combo items
			// must stay in the same order as that list.
			int average = (int)m_AverageLineList.GetValue(m_ComboBoxLineAvg.SelectedIndex);
			HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.AverageLine.Set(average);
			this.m_Observer.Update();
		}

		private void CheckLineAvgVisibility()
		{
            // The capability flag alone decides whether the label and the combo box are shown.
            bool bShow = HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoAverageLine.Value;
			m_LabelLineAvg.Visible = bShow;
			m_ComboBoxLineAvg.Visible = bShow;
			// important: only update if the visibility has really changed
			if (bShow == true)
			{
				if (m_ComboBoxLineAvg.Visible != bShow || m_LabelLineAvg.Visible != bShow)
				{
					m_ComboBoxLineAvg.VisibleForce = bShow;
					m_LabelLineAvg.VisibleForce = bShow;
				}
			}
		}

		/// <summary>
		/// The combobox Average Frame index changed
		/// </summary>
		/// <param name="sender">The combobox</param>
		/// <param name="e">Not used here</param>
		private void m_ComboBoxFrameAvg_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// As with line averaging, the combo index must match the order of m_AverageFrameList.
			int avg = (int)m_AverageFrameList.GetValue(m_ComboBoxFrameAvg.SelectedIndex);
			HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.AverageFrame.Set(avg);
			this.m_Observer.Update();
		}
		#endregion

		#region Accumulation
		/// <summary>
		/// The combobox Accumulation index changed
		/// </summary>
		/// <param name="sender">The combobox</param>
		/// <param name="e">Not used here</param>
		private void m_ComboBoxAccu_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The frame accumulation value is looked up in m_AccumulationList by the frame
			// accumulation combo box's index.
			int accu = (int)m_AccumulationList.GetValue(m_ComboBoxFrameAccu.SelectedIndex);
			HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.Accumulation.Set(accu);
			this.m_Observer.Update();
		}

		/// <summary>
		/// The combobox LineAccu index changed
		/// </summary>
		/// <param name="sender">The combobox</param>
		/// <param name="e">Not used here</param>
		private void m_ComboBoxLineAccu_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Line accumulation also reads m_AccumulationList, here by the line accumulation
			// combo's index, so both combo boxes are indexed against that one list.
			int accu = (int)m_AccumulationList.GetValue(m_ComboBoxLineAccu.SelectedIndex);
			HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.LineAccu.Set(accu);
			this.m_Observer.Update();
		}
		#endregion

        #region Scan format
		/// <summary>
		/// The combobox Scan formats changed
		/// </summary>
		/// <param name="sender">The combobox</param>
		/// <param name="e">Not used here</param>
		private void m_ComboBoxScanFormat_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Any exception, whether from parsing or from a server write, restores the previous
			// format index and is traced. UpdateValues runs in either case.
			try
			{
				// not free formats
				if ((string)m_ComboBoxScanFormat.SelectedItem != MORE)
				{
					// A preset item reads as width, "x", height. The text before the first "x"
					// becomes FormatX and the rest becomes FormatY, so "512x256" sets 512 and 256.
					string selectedFormat = (string)m_ComboBoxScanFormat.Items[m_ComboBoxScanFormat.SelectedIndex];
					selectedFormat.Trim();
					int index = selectedFormat.IndexOf("x");
					string sx = selectedFormat.Substring(0, index);
					string sy = selectedFormat.Substring(index+1);

					HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.FormatX.Set(Convert.ToUInt32(sx));
					HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.FormatY.Set(Convert.ToUInt32(sy));
					// The index is remembered only after both writes succeed. The free-format path
					// and the exception path return to it.
					m_nOldFormatIndex = m_ComboBoxScanFormat.SelectedIndex;
				}
				// free formats
				else
				{
					// Choosing the MORE entry first puts the combo box back on the last preset, so
					// that entry does not stay selected after the dialog.
					if (m_ComboBoxScanFormat.SelectedIndex != m_nOldFormatIndex)
					{
						m_ComboBoxScanFormat.SelectedIndex = m_nOldFormatIndex;
					}

					// The free-format dialog is shown modally, and only OK writes its width and
					// height to the server, cast to uint.
					LASLife.Forms.FormFreeFormats formFreeFormats = new LASLife.Forms.FormFreeFormats();
					formFreeFormats.Shadow = false;
					formFreeFormats.TopMost = true;

					if (formFreeFormats.ShowDialog() == System.Windows.Forms.DialogResult.OK)
					{
                        HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.FormatX.Set((uint)formFreeFormats.FormatX);
                        HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.FormatY.Set((uint)formFreeFormats.FormatY);
					}
					// have to disable frames - windows 98 / me are buggy 
					// after closing and showing frames (InitScanFormatControls())
                    LASLife.GUI.GUIManager.Instance().DisableFrames(LASLife.GUI.GUIDisableMode.eAll, false);

					// The format controls are rebuilt after the dialog whether or not it was
					// confirmed.
					InitScanFormatControls();
				}
                this.m_Observer.Update();
			}
			catch (Exception e1)
			{ 
				m_ComboBoxScanFormat.SelectedIndex = m_nOldFormatIndex;
                SoftwarePatterns.DebugSystem.Trace(e1.ToString());
			}

			UpdateValues();
		}

			/// <summary>
			/// The combobox Scan speed changed
			/// </summary>
			/// <param name="sender">The combobox</param>
			/// <param name="e">Not used here</param>
		private void m_ComboBoxSpeed_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				// not free speeds
				if ((string)m_ComboBoxSpeed.SelectedItem != MORE)
				{
					// The combo index picks the entry from m_SpeedList, which is cast to int
					// before it is written.
					HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.Speed.Set((int)m_SpeedList[m_ComboBoxSpeed.SelectedIndex]);
					this.m_Observer.Update();
					m_nOldSpeedIndex = m_ComboBoxSpeed.SelectedIndex;
				}
				// free speeds
				else
				{ 
					// reset combo box
					if (m_ComboBoxSpeed.SelectedIndex != m_nOldSpeedIndex)
					{
						m_ComboBoxSpeed.SelectedIndex = m_nOldSpeedIndex;
					}

					// As with formats, the speed dialog's value is written only on OK, and the
					// speed controls are rebuilt afterward either way.
					LASLife.Forms.FormFreeSpeeds formFreeSpeeds = new LASLife.Forms.FormFreeSpeeds();
					formFreeSpeeds.Shadow = false;
					formFreeSpeeds.TopMost = true;

					if (formFreeSpeeds.ShowDialog() ==  System.Windows.Forms.DialogResult.OK)
					{
                        HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.Speed.Set(formFreeSpeeds.Speed);
					}
					// have to disable frames - windows 98 / me are buggy 
					// after closing and showing frames (InitSpeedControls())
                    LASLife.GUI.GUIManager.Instance().DisableFrames(LASLife.GUI.GUIDisableMode.eAll, false);
					this.m_Observer.Update();
					InitSpeedControls();					
				}
			}
			catch (Exception e1)
			{
				m_ComboBoxSpeed.SelectedIndex = m_nOldSpeedIndex;				
                SoftwarePatterns.DebugSystem.Trace(e1.ToString());
			}

			UpdateValues();
		}
		#endregion

        #region ZoomFactor
		/// <summary>
		/// Triggered if the Slider for zoom values is changed 
		/// </summary>
		/// <param name="sender">Not used here</param>
		/// <param name="e">Not used here</param>
		private void m_TrackBarZoom_ValueChanged(object sender, System.EventArgs e)
		{
			try
			{
				// The bar holds the zoom multiplied by m_dZoomFactor as an integer, so dividing
				// recovers the zoom. With factor 100, a bar value of 250 is zoom 2.5 and is shown
				// as 2.5.
				double actZoomValue = (double)m_TrackBarZoom.Value / m_dZoomFactor;
                HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.Zoom.Set(actZoomValue);
				this.m_Observer.Update();

				// Update the label that show the zoom factor
				m_TextBoxZoomFactor.Text = Convert.ToString(Math.Round(actZoomValue,2));
				m_TextBoxZoomFactor.Update();
			}
			catch( System.Exception t)
			{
                SoftwarePatterns.DebugSystem.Trace(t.ToString());
				System.Console.WriteLine("Exception :" + t.Message);
				// Any failure is traced, written to the console and reported in a message box, and
				// UpdateValues still runs afterward.
				VelmeTro.GUI.RALVONOMessageBox.Show("Sorry, this is not a valid number.");
			}
			UpdateValues();
		}

		/// <summary>
		/// Triggered if the value in the label is changed
		/// </summary>
		/// <param name="sender">Not used here</param>
		/// <param name="e">Not used here</param>
		private void m_TextBoxZoomFactor_TextSubmitted(object sender, System.EventArgs e)
		{

			try 
			{
				double value = Convert.ToDouble(m_TextBoxZoomFactor.Text);
                double currentZoomMin = (double)HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.ZoomMin.Get();
                double currentZoomMax = (double)HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.ZoomMax.Get();

				// A typed value is clamped into the server's zoom range. With a range of 1 to 8,
				// 12 becomes 8 and 0.5 becomes 1.
				value = Math.Min(currentZoomMax, value);
				value = Math.Max(currentZoomMin, value); 

                HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.Zoom.Set(value);
				this.m_Observer.Update();

				// Update the slider that show the zoom value
				UpdateZoomControls();
			}
			catch (Exception e1)
			{
                SoftwarePatterns.DebugSystem.Trace(e1.ToString());
				System.Console.WriteLine("Exception: " + e1.Message);
				// The error is shown on the text box itself rather than in a separate message box.
				m_TextBoxZoomFactor.ShowValidationMessage("Sorry, this is not a valid number.");
			}
		}
        #endregion

        #region Panning
		private void m_ToolBarPanning_ButtonClick(object sender, System.EventArgs e)
		{
			// Repress for free version
			if (CommonDataStructures.License.LicenseHelper.IsFreeVersion)
			{
				return;
			}

			try
			{
				// The event args are cast to the tool bar's click args, and the button's Tag must
				// hold a direction value. A wrong type throws and is only traced.
				VelmeTro.GUI.LMSToolBar.ToolBarBtnClickEventArgs eArg = (VelmeTro.GUI.LMSToolBar.ToolBarBtnClickEventArgs)e;
                BRABETIX.EDirection dir = (BRABETIX.EDirection)eArg.Button.Tag;

                // The direction goes straight to the scanner through the server interface, not
                // through the state tree and observer used elsewhere in this class.
                HWServerConnection.ServerInterface.Instance().TcsLib.Scanner.MoveInDirection(dir);
			}
			catch (Exception l)
			{
                SoftwarePatterns.DebugSystem.Trace(l.ToString());
			}
		}
        #endregion
		#endregion

	}
}
