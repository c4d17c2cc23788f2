/*
 * Fills and refreshes the scan panel's controls from the hardware server's state tree: combo boxes
 * for scan format, speed, averaging and accumulation, and track bars with text boxes for zoom,
 * phase, rotation and pinhole. Each Init method reads a list or a range plus the current value
 * through ServerStateNode_Root.Instance and rebuilds its control. For track bars it scales
 * floating ranges to integer positions with a factor field (m_dZoomFactor, m_dPhaseFactor,
 * m_dAngleFactor, m_dPinholeFactor). The Update methods reread only current values and map them
 * through the lists and factors their Init counterparts stored, so each Init has to run before its
 * Update. The section-thickness link stays disabled while its floating window is open, and the
 * window's Close event enables it again.
 */
using System;
using System.Windows.Forms;

using SoftwarePatterns;
using CommonDataStructures.SISystem;


namespace LASLife.Modules
{
	public partial class ModuleXYScan : VelmeTro.GUI.LMSControlPanel {

		/// <summary>
		/// Opens the section thickness window floating over the main frame and disables the link
		/// until that window closes.
		/// </summary>
		private void m_LinkLabelSectionThickness_Click(object sender, EventArgs e) {
			ModulZStackSectionThicknessControl window = new ModulZStackSectionThicknessControl();

			m_LinkLabelSectionThickness.Enabled = false;
			// The handler is attached before FloatPanel is called, so a close at any time after
			// showing re-enables the link.
			window.Close += new EventHandler(ZSectionThickness_Close);
			window.FloatPanel((Form) LASLife.MainFrame.Instance, false);

			SubjectManager.Update();
		}

		/// <summary>
		/// Counterpart of the link click handler; it runs when the floating thickness window raises
		/// Close.
		/// </summary>
		private void ZSectionThickness_Close(object sender, EventArgs e) {

			m_LinkLabelSectionThickness.Enabled = true;

		}


		/// <summary>
		/// selectable scan formats
		/// </summary>

		protected void InitScanFormatControls() {
			// m_FormatList and the combo items are rebuilt in step, so index i in one names the
			// same format as index i in the other. The MORE entry goes into the combo only and
			// sits one past the end of m_FormatList. Clearing the items leaves SelectedIndex at -1
			// until a match or the fallback below selects something.
			try {
				// init scan format combobox control (s[W x H])
				m_ComboBoxScanFormat.Items.Clear();
				m_FormatList.Clear();

				int nIndex = 0;
				System.Array items = (System.Array) HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.FormatList.Get();
				uint nSelectedFormatX = (uint) HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.FormatX.Get();
				uint nSelectedFormatY = (uint) HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.FormatY.Get();
				bool canDoFreeFormats = (bool) HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoFreeFormats.Get();
				// The current format is matched as text, for example FormatX 512 and FormatY 256
				// give "512 x 256", so a server entry matches only if it has exactly this spacing.
				string SelectedFormatString = nSelectedFormatX.ToString() + " x " + nSelectedFormatY.ToString();

				// search for predefined scanning formats
			foreach (string item in items) {
					m_FormatList.Add(item);
					m_ComboBoxScanFormat.Items.Add(item);
					// If the same string appears twice, the later index wins because each match
					// overwrites SelectedIndex.
					if (item == SelectedFormatString) {
						m_ComboBoxScanFormat.SelectedIndex = nIndex;
					}
					++nIndex;
				}
				
			// no predefined scan format found, add free scan format and select it
			if ( m_ComboBoxScanFormat.SelectedIndex == -1 ) {
				m_ComboBoxScanFormat.Items.Add(SelectedFormatString);
				m_ComboBoxScanFormat.SelectedIndex = nIndex;
				m_FormatList.Add(SelectedFormatString);
			}

				// add more... item if needed
			if (canDoFreeFormats == true) {
					m_ComboBoxScanFormat.Items.Add(MORE);
				}	

				m_ComboBoxScanFormat.MaxDropDownItem = m_ComboBoxScanFormat.Items.Count;
				// Records the index chosen at init.
				m_nOldFormatIndex = m_ComboBoxScanFormat.SelectedIndex;
			}
			catch ( Exception ex ) {
				DebugSystem.Trace(ex.ToString() );
				Console.WriteLine("Exception :" + ex.Message);
				VelmeTro.GUI.RALVONOMessageBox.Show("Can't initialize scan format.");
			}
		}


		/// <summary>
		/// selectable scan speeds
		/// </summary>
		protected void InitSpeedControls() {
			// Builds the speed combo the same way as the format combo: m_SpeedList holds the
			// numbers and the combo holds the display strings index for index, with MORE appended
			// only to the combo.
			try {
				// init scan speed combobox control (m_SpeedList[Hz])
				m_ComboBoxSpeed.Items.Clear();
				m_SpeedList.Clear();

				int nIndex = 0;
				System.Array items = (System.Array) HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.SpeedList.Get();
				int nSelectedSpeed = (int) HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.Speed.Get();
				string nSpeedUnit = (string) HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.SpeedUnit.Get();
				string selectedSpeedString = "";
				
				// search for predefined scanning speeds
				foreach ( uint item in items ) {
					m_SpeedList.Add((int) item);
					selectedSpeedString = item.ToString()  + " " + nSpeedUnit;
					m_ComboBoxSpeed.Items.Add(selectedSpeedString);
				
					if ( nSelectedSpeed == (int) item ) {
						m_ComboBoxSpeed.SelectedIndex = nIndex;
					}
					++nIndex;
				}

				// no predefined scan speed found, add free scan speed
				if ( m_ComboBoxSpeed.SelectedIndex == -1 ) {
					selectedSpeedString = nSelectedSpeed.ToString()  + " " + nSpeedUnit;
					m_SpeedList.Add(nSelectedSpeed);
					m_ComboBoxSpeed.Items.Add(selectedSpeedString);
					m_ComboBoxSpeed.SelectedIndex = nIndex;
				}

				// add more... item if needed
				if ( (bool) HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoFreeSpeeds.Get() == true ) {
					m_ComboBoxSpeed.Items.Add(MORE);
				}	

				m_ComboBoxSpeed.MaxDropDownItem = m_ComboBoxSpeed.Items.Count;
				// Records the index chosen at init.
				m_nOldSpeedIndex = m_ComboBoxSpeed.SelectedIndex;
			}
			catch ( Exception ex ) {
				DebugSystem.Trace(ex.ToString() );
				Console.WriteLine("Exception :" + ex.Message);
				VelmeTro.GUI.RALVONOMessageBox.Show("Can't initialize scan speed.");
			}
		}

		/// <summary>
		/// zoom controls
		/// </summary>
		protected void InitZoomControls() {

			// Scales the zoom range to integer track-bar positions. The factor grows by tens until
			// the smaller bound times the factor reaches at least 100. Example: ZoomMin 0.75 and
			// ZoomMax 40 give factors 1, 10, 100 and 1000, so the bar runs from 750 to 40000 and a
			// zoom of 2 sits at position 2000.
			try {
				
				// get zoom factors
				double nZoom    = (double) HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.Zoom.Get();
				double nZoomMax = (double) HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.ZoomMax.Get();
				double nZoomMin = (double) HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.ZoomMin.Get();

				// search for smaller value
				double nZoomSmallest = Math.Min(nZoomMin,nZoomMax);

				// init zoom factor
				if ( nZoomMax > nZoomMin ) {
					// search for a suitable multiplication value to get exponent 1 for the smallest value
					 
					if ( nZoomSmallest < 0.0 ) {
						m_dZoomFactor = 0.1;
					}
					else {
						m_dZoomFactor = 1.0;
					}

					// A smallest bound of zero ends the loop at once, leaving the factor at its
					// starting value.
					while ( ((nZoomSmallest * m_dZoomFactor) < 100) && ((nZoomSmallest * m_dZoomFactor) != 0.0) ) {
						m_dZoomFactor = m_dZoomFactor * 10.0;
					}

				// calculate max and min zoom
				int nZoomFactorMin = Convert.ToInt32(nZoomMin * m_dZoomFactor);
				int nZoomFactorMax = Convert.ToInt32(nZoomMax * m_dZoomFactor);
				int nCurrentZoom   = Convert.ToInt32(nZoom * m_dZoomFactor);

				// set zoom tracker settings
				m_TrackBarZoom.Maximum = nZoomFactorMax;
				m_TrackBarZoom.Minimum = nZoomFactorMin;

				// calculate tick frequency
				int nTickFrequency;
				// The tick spacing is one tenth of the position range, rounded half up. A range of
				// 39250 gives 3925, and a range of 27 gives 2 remainder 7, which becomes 3. The
				// else branch handles a reversed range by using its absolute size.
				if ( nZoomFactorMax >= nZoomFactorMin ) {
					nTickFrequency = (int) ( (nZoomFactorMax - nZoomFactorMin) / 10);
					long nDivRest  = (long) ( (nZoomFactorMax - nZoomFactorMin) % 10);

					if ( nDivRest >= 5 ) {
						++nTickFrequency;
					}
				}
				else {
					nTickFrequency = (int) ( (nZoomFactorMin - nZoomFactorMax) / 10);
					long nDivRest  = (long) ( (nZoomFactorMin - nZoomFactorMax) % 10);
					if ( nDivRest >= 5 ) {
						++nTickFrequency;
					}
				}

				m_TrackBarZoom.TickFrequency = nTickFrequency;
				// Sets the position through ValueWithoutEvent, as UpdateZoomControls does, rather
				// than through Value.
				m_TrackBarZoom.ValueWithoutEvent = nCurrentZoom;
				// The text shows the unscaled zoom rounded to two decimals, e.g. 1.237 shows as
				// 1.24.
				m_TextBoxZoomFactor.Text = Convert.ToString(Math.Round(nZoom,2));

				}
				else {
					// Without a usable range both zoom controls are hidden. m_dZoomFactor then
					// keeps its previous value, and UpdateZoomControls still multiplies by it.
					this.m_TrackBarZoom.Visible = false;
					this.m_TextBoxZoomFactor.Visible = false;
				}
								
			}
			catch  ( Exception ex ) {
				DebugSystem.Trace(ex.ToString() );
				Console.WriteLine("Exception :" + ex.Message);
				VelmeTro.GUI.RALVONOMessageBox.Show("Can't initialize zoom factor.");
			}
		}

		protected void InitPhaseXControls() {

			// Unlike zoom, the phase scale is fixed at 100, so one bar step is 0.01 in the phase
			// unit. Example: min -2.5, max 2.5 and current 0.37 give positions -250 to 250, a
			// current position of 37, and a tick spacing of 500/10 = 50.
			try {
				// get values
				bool canDoPhaseX = (bool) HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.CanDoPhaseX.Get();
				double nCurrentPhaseX = (double) HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.PhaseX.Get();
				double nPhaseXMax = (double) HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.PhaseXMax.Get();
				double nPhaseXMin = (double) HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.PhaseXMin.Get();
				string unit = (string) HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.PhaseXUnit.Get();
				double nPhaseXSmallest = Math.Min(nPhaseXMin,nPhaseXMax);

				// do not adjust to the smallest value, since the viewer would always 
				// display 0 at dwell time 15,02 us
				// do not change these code lines, otherwise scaling will be wrong for smaller
				// dwell times
					m_dPhaseFactor = 100;

				// set min and max
				if ( (nPhaseXMax > nPhaseXMin) && (canDoPhaseX != false) ) {
				int nPhaseFactorMin = Convert.ToInt32(nPhaseXMin * m_dPhaseFactor);
				int nPhaseFactorMax = Convert.ToInt32(nPhaseXMax * m_dPhaseFactor);
				int nCurrentPhase   = Convert.ToInt32(nCurrentPhaseX * m_dPhaseFactor);
				int nTickFrequency;

				//set phaseX tracker settings
				m_TrackBarPhaseX.Maximum = nPhaseFactorMax;
				m_TrackBarPhaseX.Minimum = nPhaseFactorMin;

				//calculate tick frequency
				if ( nPhaseFactorMax >= nPhaseFactorMin ) {
					nTickFrequency = (int) ( (nPhaseFactorMax - nPhaseFactorMin) / 10);
					long nDivRest  = (long) ( (nPhaseFactorMax - nPhaseFactorMin) % 10);

					if ( nDivRest >= 5 ) {
						++nTickFrequency;
					}
				}
				else {
					nTickFrequency = (int) ( (nPhaseFactorMin - nPhaseFactorMax) / 10);
					long nDivRest  = (long) ( (nPhaseFactorMin - nPhaseFactorMax) % 10);

					if ( nDivRest >= 5 ) {
						++nTickFrequency;
					}
				}

				m_TrackBarPhaseX.TickFrequency = nTickFrequency;
				// This sets Value directly, unlike the zoom and pinhole bars, which use
				// ValueWithoutEvent.
				m_TrackBarPhaseX.Value = nCurrentPhase;
				m_TextBoxPhaseX.Text = Convert.ToString(Math.Round(nCurrentPhaseX,2));
				}
				else {
					// An empty or inverted range overrides a reported capability, so the lines
					// below disable the slider and text box. Unlike zoom, they stay visible.
					canDoPhaseX = false;
				}

				this.m_TrackBarPhaseX.Enabled = canDoPhaseX;
				this.m_TextBoxPhaseX.Enabled = canDoPhaseX;
            
			}
			catch  ( Exception ex ) {
				DebugSystem.Trace(ex.ToString() );
				Console.WriteLine("Exception :" + ex.Message);
				VelmeTro.GUI.RALVONOMessageBox.Show("Can't initialize PhaseX values.");
			}
		}

	/// <summary>
	/// Same scheme as PhaseX, applied to the SMD phase values with its own fixed factor
	/// m_dPhaseFLIMFactor of 100 and its own slider and text box. The controls are enabled only
	/// when the hardware reports the capability and max exceeds min.
	/// </summary>
	protected void InitPhaseFLIMControls() {

			try {
				// get values
				bool canDoPhaseSMD = (bool) HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.CanDoPhaseSMD.Get();
				double nCurrentPhaseSMD = (double) HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.PhaseSMD.Get();
				double nPhaseSMDMax = (double) HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.PhaseSMDMax.Get();
				double nPhaseSMDMin = (double) HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.PhaseSMDMin.Get();
				string unit = (string) HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.PhaseSMDUnit.Get();
				double nPhaseSMDSmallest = Math.Min(nPhaseSMDMin,nPhaseSMDMax);

				// do not adjust to the smallest value, since the viewer would always 
				// display 0 at dwell time 15,02 us
				// do not change these code lines, otherwise scaling will be wrong for smaller
				// dwell times
					m_dPhaseFLIMFactor = 100;

				// set min and max
				if ( (nPhaseSMDMax > nPhaseSMDMin) && (canDoPhaseSMD != false) ) {
				int nPhaseFLIMFactorMin = Convert.ToInt32(nPhaseSMDMin * m_dPhaseFLIMFactor);
				int nPhaseFLIMFactorMax = Convert.ToInt32(nPhaseSMDMax * m_dPhaseFLIMFactor);
				int nCurrentFLIMPhase   = Convert.ToInt32(nCurrentPhaseSMD * m_dPhaseFLIMFactor);
				int nTickFrequency;

				//set phase FLIM tracker settings
				m_TrackBarPhaseSMD.Maximum = nPhaseFLIMFactorMax;
				m_TrackBarPhaseSMD.Minimum = nPhaseFLIMFactorMin;

				//calculate tick frequency
				if ( nPhaseFLIMFactorMax >= nPhaseFLIMFactorMin ) {
					nTickFrequency = (int) ( (nPhaseFLIMFactorMax - nPhaseFLIMFactorMin) / 10);
					long nDivRest  = (long) ( (nPhaseFLIMFactorMax - nPhaseFLIMFactorMin) % 10);

					if ( nDivRest >= 5 ) {
						++nTickFrequency;
					}
				}
				else {
					nTickFrequency = (int) ( (nPhaseFLIMFactorMin - nPhaseFLIMFactorMax) / 10);
					long nDivRest  = (long) ( (nPhaseFLIMFactorMin - nPhaseFLIMFactorMax) % 10);

					if ( nDivRest >= 5 ) {
						++nTickFrequency;
					}
				}

				m_TrackBarPhaseSMD.TickFrequency = nTickFrequency;
				m_TrackBarPhaseSMD.Value = nCurrentFLIMPhase;
				m_TextBoxPhaseSMD.Text = Convert.ToString(Math.Round(nCurrentPhaseSMD,2));
				}
				else {
					canDoPhaseSMD = false;
				}

				this.m_TrackBarPhaseSMD.Enabled = canDoPhaseSMD;
				this.m_TextBoxPhaseSMD.Enabled = canDoPhaseSMD;
            
			}
			catch  ( Exception ex ) {
				DebugSystem.Trace(ex.ToString() );
				Console.WriteLine("Exception :" + ex.Message);
				VelmeTro.GUI.RALVONOMessageBox.Show("Can't initialize Phase FLIM values.");
			}
		}



		protected void InitLineAverageControl() {
			// m_AverageLineList is kept as a field because UpdateLineAverageControls maps the
			// current value back to a combo index through it. Combo items match the array index
			// for index. There is no fallback entry and no MORE entry, so a value missing from the
			// list leaves nothing selected.
			try {
				// get values
				m_AverageLineList             = (System.Array) HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.AverageLineList.Get();
				int nAverageLine              = (int)          HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.AverageLine.Get();
				int nIndex                    = 0;

				// init m_ComboBoxLineAvg
				m_ComboBoxLineAvg.Items.Clear();		
				// Every entry is read as int, and its decimal string becomes the combo text.
				foreach (int avgLine in m_AverageLineList) {
					m_ComboBoxLineAvg.Items.Add((avgLine).ToString());

					if ( avgLine == nAverageLine ) {
						m_ComboBoxLineAvg.SelectedIndex = nIndex;
					}
				++nIndex;
				}

			}
			catch ( Exception ex ) {
				DebugSystem.Trace(ex.ToString() );
				Console.WriteLine("Exception :" + ex.Message);
				VelmeTro.GUI.RALVONOMessageBox.Show("Can't initialize line average.");
			}
		}

		/// <summary>
		/// Same pattern as line averaging, using the frame average list and m_ComboBoxFrameAvg. The
		/// stored m_AverageFrameList is what UpdateFrameAverageControls searches later.
		/// </summary>
		protected void InitFrameAverageControl() {
			try {
				// get values
				m_AverageFrameList            = (System.Array) HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.AverageFrameList.Get();
				int nAverageFrame             = (int)          HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.AverageFrame.Get();
				int nIndex                    = 0;

				// init m_ComboBoxFrameAvg
				m_ComboBoxFrameAvg.Items.Clear();		
				foreach (int avgFrame in m_AverageFrameList) {

					m_ComboBoxFrameAvg.Items.Add((avgFrame).ToString());

					if ( avgFrame == nAverageFrame ) {
						m_ComboBoxFrameAvg.SelectedIndex = nIndex;
					}
				++nIndex;
				}

			}
			catch ( Exception ex ) {
				DebugSystem.Trace(ex.ToString() );
				Console.WriteLine("Exception :" + ex.Message);
				VelmeTro.GUI.RALVONOMessageBox.Show("Can't initialize frame average.");
			}
		}

		/// <summary>
		/// m_AccumulationList is shared with InitLineAccumulationControl. Both read the same server
		/// list, and the array from whichever Init ran last is the one both accumulation Update
		/// methods search.
		/// </summary>
		protected void InitAccumulationControl() {
			try {
				// get values
				m_AccumulationList               = (System.Array) HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.AccumulationList.Get();
				int nAccumulation                = (int)          HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.Accumulation.Get();
				int nIndex                       = 0;

				// init m_ComboBoxAccu
				m_ComboBoxFrameAccu.Items.Clear();		

				foreach (int accu in m_AccumulationList) {
					m_ComboBoxFrameAccu.Items.Add((accu).ToString());

					if ( accu == nAccumulation ) {
						m_ComboBoxFrameAccu.SelectedIndex = nIndex;
					}
				++nIndex;
				}

			}
			catch ( Exception ex ) {
				DebugSystem.Trace(ex.ToString() );
				Console.WriteLine("Exception :" + ex.Message);
				VelmeTro.GUI.RALVONOMessageBox.Show("Can't initialize accumulation.");
			}
		}

		/// <summary>
		/// Fills the line accumulation combo from the same accumulation list as frame accumulation
		/// and selects the entry equal to LineAccu. A missing value leaves the selection empty.
		/// </summary>
		protected void InitLineAccumulationControl() {
			try {
				// get values
				m_AccumulationList               = (System.Array) HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.AccumulationList.Get();
				int nLineAccu                    = (int)          HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.LineAccu.Get();
				int nIndex                       = 0;

				// init m_ComboBoxLineAccu
				m_ComboBoxLineAccu.Items.Clear();
				
				foreach (int accu in m_AccumulationList) {
					m_ComboBoxLineAccu.Items.Add((accu).ToString());

					if ( accu == nLineAccu ) {
						m_ComboBoxLineAccu.SelectedIndex = nIndex;
					}

				++nIndex;
				}

			}
			catch ( Exception ex ) {
				DebugSystem.Trace(ex.ToString() );
				Console.WriteLine("Exception :" + ex.Message);
				VelmeTro.GUI.RALVONOMessageBox.Show("Can't initialize line accumulation.");
			}
		}

		/// <summary>
		/// Visibility and enabling of the label, slider and up-down follow the capability flag
		/// before any range is read. The scale is fixed at 100. Example: max 45.5 gives position
		/// 4550, and a current angle of 12.34 gives 1234. Failures here are only traced, with no
		/// message box.
		/// </summary>
		protected void InitScanFieldRotationControls() {

			try {
				bool bDoScanFieldRotation = (bool) HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.CanDoRotationAngle.Get();
				double nScanFieldRotation = (double) HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.ScanRotationAngle.Get();
				double nScanFieldRotationMax = (double) HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.ScanRotationAngleMax.Get();
				double nScanFieldRotationMin = (double) HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.ScanRotationAngleMin.Get();
				m_sAngleUnit = (string) HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.ScanRotationAngleUnit.Get();

				this.m_LabelRotation.Enabled = bDoScanFieldRotation;
				this.m_LabelRotation.Visible = bDoScanFieldRotation;
				this.m_TrackBarRotation.Enabled = bDoScanFieldRotation;
				this.m_TrackBarRotation.Visible = bDoScanFieldRotation;
				this.m_UpDownRotation.Enabled = bDoScanFieldRotation;
				this.m_UpDownRotation.Visible = bDoScanFieldRotation;

				// Without rotation support m_dAngleFactor is not set here, and
				// UpdateScanFieldRotationControls uses whatever value it already holds.
				if (bDoScanFieldRotation) {					
				m_dAngleFactor = 100;
				// get min and max settings
				int nAngleMax     = Convert.ToInt32(nScanFieldRotationMax * m_dAngleFactor);
				int nAngleMin     = Convert.ToInt32(nScanFieldRotationMin * m_dAngleFactor);
				int nAngleCurrent = Convert.ToInt32(nScanFieldRotation * m_dAngleFactor);
				int nTickFrequency;

				//set angle tracker settings
				this.m_TrackBarRotation.Maximum = nAngleMax;
				this.m_TrackBarRotation.Minimum = nAngleMin;
				
				// calculate tick frequency
				if ( nAngleMax >= nAngleMin ) {
					nTickFrequency = (int) ( (nAngleMax - nAngleMin) / 10);
					long nDivRest  = (long) ( (nAngleMax - nAngleMin) % 10);

					if ( nDivRest >= 5 ) {
						++nTickFrequency;
					}
				}
				else {
					nTickFrequency = (int) ( (nAngleMin - nAngleMax) / 10);
					long nDivRest  = (long) ( (nAngleMin - nAngleMax) % 10);

					if ( nDivRest >= 5 ) {
						++nTickFrequency;
					}
				}

				this.m_TrackBarRotation.TickFrequency = nTickFrequency;
				this.m_TrackBarRotation.Value = nAngleCurrent;
			
				// angle up down and slider control
				m_UpDownRotation.Maximum = Convert.ToDecimal(nScanFieldRotationMax);
				m_UpDownRotation.Minimum = Convert.ToDecimal(nScanFieldRotationMin);	
				// The int position divided by the double factor yields a double, e.g. 1234 / 100 =
				// 12.34. The up-down therefore shows the value rounded to the bar's 0.01 steps
				// rather than the raw reading.
				this.m_UpDownRotation.Value = Convert.ToDecimal(m_TrackBarRotation.Value / m_dAngleFactor);

				}//if (bDoScanFieldRotation)
			}
            catch (Exception ex)
			{
				DebugSystem.Trace(ex.ToString() );
			}
		}

		/// <summary>
		/// The pinhole factor starts at 100 but is replaced inside the range check by a derived
		/// scale. It is later reused by UpdatePinholeControls to place the slider. The slider is
		/// enabled only when the hardware reports the capability and max exceeds min.
		/// </summary>
		protected void InitPinholeControls() {

			try {
				// get values
				bool canDoPinhole = (bool) HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.CanDoPinhole.Get();
				double nPinholeAU = (double) HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeAU.Get();
				double nCurrentPinhole = (double) HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.Pinhole.Get();
				double nPinholeMax = (double) HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeMax.Get();
				double nPinholeMin = (double) HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeMin.Get();
				BRABETIX.EPinholeUnit unit = (BRABETIX.EPinholeUnit) HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeUnit.Get();
				double nPinholeSmallest = Math.Min(nPinholeMin,nPinholeMax);

				// do not adjust to exponent of one, since the viewer would always 
				// display 0 at dwell time 15,02 us
				// do not change these code lines, otherwise scaling will be wrong for smaller
				// dwell times
					m_dPinholeFactor = 100;

				// calculate min and max settings
				if ( (nPinholeMax > nPinholeMin) && (canDoPinhole != false) ) {
					double nPinholeValue = nPinholeSmallest;
					// A negative smaller bound starts from 0.1f, a float literal, so as a double
					// it is about 0.100000001 rather than exactly 0.1.
					if ( nPinholeValue >= 0.0 ) {
						m_dPinholeFactor = 1.0;
					} 
					else {
						m_dPinholeFactor = 0.1f;
					}

				// The factor grows by tens until the smaller bound scales to at least 1 in
				// absolute value. Example: min 0.00002 needs factors 1 through 100000 to reach 2,
				// and with max 0.0006 and current 0.00015 the positions are 2, 60 and 15, with
				// ticks 58/10 = 5 remainder 8, which becomes 6.
				if ( nPinholeValue != 0.0) {
					while ( (Math.Abs(nPinholeValue) < 1.0) && (nPinholeValue != 0.0) ) {
				
						m_dPinholeFactor = m_dPinholeFactor * 10;
						nPinholeValue = nPinholeSmallest * m_dPinholeFactor;
					}
				} else {
					// A smaller bound of exactly zero cannot be scaled up, so the range is
					// stretched to span 100 steps instead. Example: min 0 and max 0.0005 give a
					// factor of 200000, max position 100 and a tick spacing of 10.
					m_dPinholeFactor = 100.0/(Math.Abs(nPinholeMax-nPinholeMin));
				}

				int nPinholeFactorMin = Convert.ToInt32(nPinholeMin * m_dPinholeFactor);
				int nPinholeFactorMax = Convert.ToInt32(nPinholeMax * m_dPinholeFactor);
				int nPinholeCurrent = Convert.ToInt32(nCurrentPinhole * m_dPinholeFactor);
				int nTickFrequency;

				//set pinhole tracker settings
				m_TrackBarPinhole.Maximum = nPinholeFactorMax;
				m_TrackBarPinhole.Minimum = nPinholeFactorMin;

				// calculate tick frequency
				if ( nPinholeFactorMax >= nPinholeFactorMin ) {
					nTickFrequency = (int) ( (nPinholeFactorMax - nPinholeFactorMin) / 10);
					long nDivRest  = (long) ( (nPinholeFactorMax - nPinholeFactorMin) % 10);

					if ( nDivRest >= 5 ) {
						++nTickFrequency;
					}
				}
				else {
					nTickFrequency = (int) ( (nPinholeFactorMin - nPinholeFactorMax) / 10);
					long nDivRest  = (long) ( (nPinholeFactorMin - nPinholeFactorMax) % 10);

					if ( nDivRest >= 5 ) {
						++nTickFrequency;
					}
				}

                m_TrackBarPinhole.TickFrequency = nTickFrequency;
                m_TrackBarPinhole.ValueWithoutEvent = nPinholeCurrent;

                // initialize pinhole unit combobox selection with current values
                m_ComboBoxPinholeUnit.Selected = new VelmeTro.GUI.ComboItem("-", (EPinholeUnit)unit);   
				VelmeTro.GUI.ComboItem selectedUnit = (VelmeTro.GUI.ComboItem) m_ComboBoxPinholeUnit.SelectedItem;

				// display AU or um values
				if ((BRABETIX.EPinholeUnit) selectedUnit.ID == BRABETIX.EPinholeUnit.EPinholeUnitAU) {
                    m_TextBoxPinhole.Text = Convert.ToString(Math.Round(nPinholeAU, 2));
					this.m_LabelPinholeUnit.Text    = "P AU";
				}
				// In the meter unit, text and label come from an LMSQuantity built on the Pinhole
				// value with base unit "m". m_dPinholeMeterFactor is set to 10 raised to the
				// exponent GetNiceExponent returns. A unit other than these two leaves the text
				// and label unchanged.
				if ((BRABETIX.EPinholeUnit) selectedUnit.ID == BRABETIX.EPinholeUnit.EPinholeUnitMu) {

					LMSQuantity nPinholeQuantity   = new LMSQuantity();
					nPinholeQuantity.BaseUnit = "m";
					nPinholeQuantity.Value = nCurrentPinhole;
					nPinholeQuantity.CreateFullString(nCurrentPinhole, 2);
					int  nExponent = nPinholeQuantity.GetNiceExponent(nCurrentPinhole);					
					m_dPinholeMeterFactor = Math.Pow(10,nExponent);
					m_TextBoxPinhole.Text = nPinholeQuantity.ValueString;
					this.m_LabelPinholeUnit.Text = nPinholeQuantity.Unit;
				}
				}
				else {
					canDoPinhole = false;
				}

				this.m_TrackBarPinhole.Enabled = canDoPinhole;
				this.m_TextBoxPinhole.Enabled = canDoPinhole;
				// The activator checkbox is only shown when the slider is usable.
				this.m_CheckActivatorPinnhole.Visible = canDoPinhole;
			}

			catch ( Exception ex ) {
				DebugSystem.Trace(ex.ToString() );
				Console.WriteLine("Exception :" + ex.Message);
				VelmeTro.GUI.RALVONOMessageBox.Show("Can't initialize Pinhole values.");
			}

		}

		/// <summary>
		/// Selects the combo index whose list entry equals the current line average, and leaves the
		/// selection as it was if nothing matches. There is no try block, so a failed read, or a
		/// list not yet filled by InitLineAverageControl, throws to the caller.
		/// </summary>
		protected void UpdateLineAverageControls() {
			int nAvgLine = ( (int) HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.AverageLine.Get() );

			for (int i = 0; i < m_AverageLineList.Length; ++i) {
				if ( (int) m_AverageLineList.GetValue(i) == nAvgLine) {
					m_ComboBoxLineAvg.SelectedIndex = i;
				}
			}
		}

		/// <summary>
		/// Same lookup for the frame average. It needs m_AverageFrameList from
		/// InitFrameAverageControl, and errors propagate to the caller.
		/// </summary>
		protected void UpdateFrameAverageControls() {
			int nAvgFrame = ( (int) HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.AverageFrame.Get() );

			for (int i = 0; i < m_AverageFrameList.Length; ++i) {
				if ( (int) m_AverageFrameList.GetValue(i) == nAvgFrame) {
					m_ComboBoxFrameAvg.SelectedIndex = i;
				}
			}
		}

		/// <summary>
		/// Looks up the current accumulation in the shared m_AccumulationList, which either
		/// accumulation Init may have filled last. Errors propagate to the caller.
		/// </summary>
		protected void UpdateAccumulationControls() {
			int nAccu = ( (int) HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.Accumulation.Get() );

			for (int i = 0; i < m_AccumulationList.Length; ++i) {
				if ( (int) m_AccumulationList.GetValue(i) == nAccu) {
					m_ComboBoxFrameAccu.SelectedIndex = i;
				}
			}
		}

		/// <summary>
		/// Looks up LineAccu in the same shared m_AccumulationList and selects that index in the
		/// line accumulation combo. Errors propagate to the caller.
		/// </summary>
		protected void UpdateLineAccumulationControls() {
			int nAccu = ( (int) HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.LineAccu.Get() );

			for (int i = 0; i < m_AccumulationList.Length; ++i) {
				if ( (int) m_AccumulationList.GetValue(i) == nAccu) {
					m_ComboBoxLineAccu.SelectedIndex = i;
				}
			}
		}


		/// <summary>
		/// Reuses m_dZoomFactor from InitZoomControls, so the bar and the current zoom share one
		/// scale. Example: factor 1000 and zoom 3.2 give position 3200.
		/// </summary>
		protected void UpdateZoomControls() {
			try {
				double nCurrentZoom  = (double) HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.Zoom.Get();
				int nCurrentZoomFactor = Convert.ToInt32(nCurrentZoom * m_dZoomFactor);

				m_TrackBarZoom.ValueWithoutEvent = nCurrentZoomFactor;
				m_TextBoxZoomFactor.Text = Convert.ToString(Math.Round(nCurrentZoom,2));

				//Get ZoomIn states
				bool bCanDoZoomIn = (bool) HWServerConnection.ServerStateNode_Root.Instance.Confocal.ZoomIn.EnableZoomIn.Get();
				bool bDoZoomIn    = (bool) HWServerConnection.ServerStateNode_Root.Instance.Confocal.ZoomIn.CanDoZoomIn.Get();

				// Checked follows EnableZoomIn, while Enabled and Visible both follow CanDoZoomIn.
				this.m_CheckBoxZoomIn.Checked = bCanDoZoomIn;
				this.m_CheckBoxZoomIn.Enabled = bDoZoomIn;
				this.m_CheckBoxZoomIn.Visible = bDoZoomIn;
			}
			catch ( Exception ex ) {
				DebugSystem.Trace(ex.ToString() );
			}
		}

		/// <summary>
		/// Moves the rotation slider to the current angle times m_dAngleFactor, then derives the
		/// up-down from the slider position. Both therefore show the same value, rounded to 0.01
		/// steps. Failures are only traced.
		/// </summary>
		protected void UpdateScanFieldRotationControls() {
			try {
				double nScanFieldRotation = (double) HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.ScanRotationAngle.Get();
				string sUnit = (string) HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.ScanRotationAngleUnit.Get();

				m_TrackBarRotation.ValueWithoutEvent = Convert.ToInt32(nScanFieldRotation * m_dAngleFactor);
				m_UpDownRotation.ValueWithoutEvent = Convert.ToDecimal(m_TrackBarRotation.Value / m_dAngleFactor);
				m_UpDownRotation.Update();
			}
			catch ( Exception ex ) {
				DebugSystem.Trace(ex.ToString() );
			}
		}

		/// <summary>
		/// Places the pinhole slider with the m_dPinholeFactor derived in InitPinholeControls, then
		/// refreshes the text and label for whichever unit is selected in the combo, using the same
		/// two branches as init.
		/// </summary>
		protected void UpdatePinholeControls() {
			try {
				double nCurrentPinholeAU = (double) HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeAU.Get();
				double nCurrentPinhole   = (double) HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.Pinhole.Get();
				int    nCurrentPinholeU  = Convert.ToInt32( nCurrentPinhole * m_dPinholeFactor);

				m_TrackBarPinhole.ValueWithoutEvent = nCurrentPinholeU;

				// set display depending on unit
				VelmeTro.GUI.ComboItem selectedUnit = (VelmeTro.GUI.ComboItem) m_ComboBoxPinholeUnit.SelectedItem;

				if ((BRABETIX.EPinholeUnit) selectedUnit.ID == BRABETIX.EPinholeUnit.EPinholeUnitAU) {
                    m_TextBoxPinhole.Text = Convert.ToString(Math.Round(nCurrentPinholeAU, 2));
					this.m_LabelPinholeUnit.Text    = "P AU";
				}
				if ((BRABETIX.EPinholeUnit) selectedUnit.ID == BRABETIX.EPinholeUnit.EPinholeUnitMu) {
					
					LMSQuantity nPinholeQuantity   = new LMSQuantity();
					nPinholeQuantity.BaseUnit = "m";
					nPinholeQuantity.Value = nCurrentPinhole;
					nPinholeQuantity.CreateFullString(nCurrentPinhole, 2);
					int  nExponent = nPinholeQuantity.GetNiceExponent(nCurrentPinhole);					
					m_dPinholeMeterFactor = Math.Pow(10,nExponent);
					m_TextBoxPinhole.Text = nPinholeQuantity.ValueString;
					this.m_LabelPinholeUnit.Text = nPinholeQuantity.Unit;
				}
			}

			catch ( Exception ex ) {
				DebugSystem.Trace(ex.ToString() );
			}
		}

		/// <summary>
		/// Reads the section thickness from GUISubjectNode rather than the hardware tree and rounds
		/// it to three decimals, e.g. 0.81234 shows as "Section Thickness: 0.812 µm". Refresh
		/// repaints the link at once.
		/// </summary>
		protected void UpdateSectionThicknessControl() {

			try {
				double nCurrentSectionThickness = (double) GUISubject.GUISubjectNode.Instance.SectionThickness.Get();
				double nRoundedCurrentSectionThickness = Math.Round(nCurrentSectionThickness,3);
				m_LinkLabelSectionThickness.Text = "Section Thickness: " + nRoundedCurrentSectionThickness.ToString() + " µm";
				m_LinkLabelSectionThickness.Refresh();
			}

			catch ( Exception ex ) {
				DebugSystem.Trace(ex.ToString() );
			}
		}

		protected void UpdateBiDirXControl() {
			try {
				// The checkbox state comes from the X scan direction, while its enabled state
				// follows the direction capability flag independently.
				bool bCanDoScanDirectionX = (bool) HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoScanDirectionX.Get();
				BRABETIX.EScanDirection nScanDirectionX = (BRABETIX.EScanDirection) HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.ScanDirectionX.Get();

				// Only the bidirectional direction checks the box; every other direction value leaves
				// it unchecked.
				if ( nScanDirectionX == BRABETIX.EScanDirection.eBidirectional ) {
					m_CheckBoxBiDirX.Checked = true;
				}
				else {
					m_CheckBoxBiDirX.Checked = false;
				}
	
				m_CheckBoxBiDirX.Enabled = bCanDoScanDirectionX;
			}
			catch ( Exception ex ) {
				DebugSystem.Trace(ex.ToString() );
			}
		}
	}
}
