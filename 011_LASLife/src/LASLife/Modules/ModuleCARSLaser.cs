/*
 * Shows the live state of a two-beam laser and offers a calculator for the CARS wavelength. The
 * beam readings are pump and Stokes wavelength and power, and the status readings are shutter,
 * tuning state, temperature and humidity. An observer registered on laser and GUI state entries
 * calls Observer_UpdateEvent, which refreshes only the labels whose entries changed. The Get
 * helpers for the wavelengths also store pump and Stokes in fields, and CalculateWavelength uses
 * those fields to derive the Raman shift or the pump, then the CARS wavelength. The Tune button
 * writes the pump back to the laser in tenths of a nanometre. The shutter opens only after a press
 * that HiResTimer times at more than one second between MouseDown and MouseUp.
 */
#region Using directives
using System;
using System.Drawing;
using System.Windows.Forms;

using SoftwarePatterns;
using VelmeTro.General;
using VelmeTro.GUI;
using HWServerConnection;
using TaldeVel;

using BRABETIX;
//***************************************************************************
#endregion
namespace LASLife.Modules
{
	/// <summary>
	/// Summary description for ModuleCARSLaser.
	/// </summary>
	public class ModuleCARSLaser : LMSForm
	{
        /// <summary>
        /// Receives change notifications for every entry registered in the constructor;
        /// Observer_UpdateEvent asks it which entries changed since the last update.
        /// </summary>
        private SoftwarePatterns.IObserver _Observer;													

		/// <summary>
		/// Started on MouseDown of the shutter button and read on MouseUp to measure how long the
		/// press lasted.
		/// </summary>
		private   SoftwarePatterns.HiResTimer m_Timer;
		private RALVONOFrameLabel lmsFrameLabelCurrLaser;
		private LMSLabel lmsLabelTuningState;
		private LMSLabel lmsLabelTemperatureValue;
		private LMSLabel lmsLabelFilterSelection;
		private LMSStateInfoControl m_ButtonShutter;
		private RALVONOFrameLabel lmsFrameLabelCurrValue;
		private LMSLabel lmsLabelPumpInfo;
		private LMSLabel lmsLabelStokesInfo;
		private LMSLabel lmsLabelWavelengthInfo;
		private LMSLabel lmsLabelOutputPowerInfo;
		private LMSLabel lmsLabelPumpWaveValue;
		private LMSLabel lmsLabelTemperature;
		private LMSLabel lmsLabelMode;
		private LMSLabel lmsLabelShutter;
		private LMSLabel lmsLabelShutterValue;
		private LMSLabel lmsLabelStokesWaveValue;
		private LMSLabel lmsLabelStokesPowerValue;
		private LMSLabel lmsLabelPumpPowerValue;
		private LMSLabel lmsLabelHumidity;
		private LMSLabel lmsLabelHumidityValue;
		private RALVONOFrameLabel lmsFrameLabelCalculator;
		private LMSLabel lmsLabelPump;
		private RALVONOTextBox lmsTextBoxPump;
		private LMSLabel lmsLabelStokes;
		private RALVONOTextBox lmsTextBoxStokes;
		private LMSLabel lmsLabelRaman;
		private RALVONOTextBox lmsTextBoxRaman;
		private LMSLabel lmsLabelCARS;
		private RALVONOTextBox lmsTextBoxCARS;
		private LMSLabel lmsLabelCalculationMethod;
		private LMSComboBox lmsComboBoxCalculationMethod;
		private LMSButton lmsButtonApply;
		private ServerStateNode_Laser _Laser;
		private PictureBox pictureBox1;
		private PictureBox pictureBox2;
		/// <summary>
		/// True only between a MouseDown on a closed shutter and the following MouseUp; it
		/// separates an open request from a close request.
		/// </summary>
		private bool m_bTimerRunning;
		/// <summary>
		/// Calculator state, with wavelengths in nm and the Raman shift in 1/cm. Pump and Stokes
		/// are overwritten by every laser reading and every successful pump parse.
		/// </summary>
		private double m_dPumpWavelength;
		private double m_dStokesWavelength;
		private double m_dRaman;
		private double m_dCARSWavelength;
		/// <summary>
		/// Target wavelength in tenths of a nanometre, kept only to build the "tuning" status text.
		/// </summary>
		private int m_nTargetWavelength;
		/// <summary>
		/// Holds the ScanDependentEnabler built around the shutter button in InitializeComponent.
		/// </summary>
		ScanDependentEnabler enabler;

        /// <summary>
        /// _Laser must be assigned before InitializeComponent, because many control initializers
        /// there read the laser through it.
        /// </summary>
        public ModuleCARSLaser(ServerStateNode_Laser Laser)
        {					
            m_Timer = new HiResTimer();
            _Laser = Laser;

            _Observer = SubjectManager.CreateObserver("ModuleCARSLaser");
            _Observer.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler(Observer_UpdateEvent);

            // The entries registered here are the ones Observer_UpdateEvent checks; an entry that
            // is not registered never triggers a refresh.
            _Observer.Register(_Laser.Wavelength);
			_Observer.Register(_Laser.OutputPower);
			_Observer.Register(_Laser.ShutterState);
			_Observer.Register(_Laser.TuningState);
            _Observer.Register(_Laser.PumpWavelength);
			_Observer.Register(_Laser.PumpOutputPower);
			_Observer.Register(_Laser.Temperature);
			_Observer.Register(_Laser.Humidity);
			_Observer.Register(_Laser.TargetWavelength);
			_Observer.Register(ServerStateNode_Root.Instance.Confocal.LaserList.WaitingForGlobalCalibration);
			_Observer.Register(GUISubject.GUISubjectNode.Instance.CARSLaserCalculationMethod);
            
			// InitializeComponent later replaces this caption with a resource string.
			Text = "CARS Laser Configuration";
            // The stored method is read before InitializeComponent. That method sets the combo box
            // index to 0 with the change handler already attached, and the handler writes the
            // index back into this same entry.
            int nCalculationMethod = GUISubject.GUISubjectNode.Instance.CARSLaserCalculationMethod.Get();
            // Read before InitializeComponent, so the initial tuning label can include the target.
            m_nTargetWavelength = _Laser.TargetWavelength.Get();
		
			InitializeComponent();
			CalculateWavelength();
			// CalculateWavelength runs while the combo box still holds index 0 set in
			// InitializeComponent, so it derives the Raman shift from pump and Stokes read from
			// the laser; setting the stored method first would compute pump from a Raman value of
			// 0.
			lmsComboBoxCalculationMethod.SelectedIndex = nCalculationMethod; // change after CalculateWavelength!
           
            LinkHelp("DLG_acquire_cars_laser_configuration.html");
            // The enabled state follows the laser's PowerState, which is applied when the dialog
            // first appears.
            Shown += new EventHandler(ModuleCARSLaser_Shown);
        }
        private void ModuleCARSLaser_Shown(object sender, EventArgs e)
        {
            SetPanelEnabledState(_Laser.PowerState.Value);
        }

        private void SetPanelEnabledState(bool Value)
        {
            // Only direct children of the form are switched; the emission pictures stay enabled so
            // the shutter image keeps showing.
            foreach (Control c in this.Controls)
            {
                if (!(c is PictureBox))
                    c.Enabled = Value;
            }
        }

		/// <summary>
		/// Because of the short-circuit, the Raman box is not parsed when the pump text is
		/// rejected. In Pump based mode the read-only Raman box holds the last calculated shift, so
		/// the parse round-trips it.
		/// </summary>
		private void btnApply_Click(object sender, System.EventArgs e)
		{
			// When parsing fails, the stored pump value is kept from the last successful
			// calculation or laser reading, and that value is still tuned below.
			if (ParsePumpTextBox() && ParseRamanTextBox())
            {
				CalculateWavelength();
            }

			SetPumpLaserWavelength(m_dPumpWavelength);
			UpdateFilterSelection(m_dPumpWavelength);
			// Only CalculateWavelength enables the button again, so Tune stays off until the next
			// successful calculation.
			lmsButtonApply.Enabled = false; // deactivate Tune button
			SubjectManager.Update();
		}

		/// <summary>
		/// Called from Observer_UpdateEvent with the negation of WaitingForGlobalCalibration.
		/// </summary>
		private void EnableCalculator(bool bState)
		{
			lmsButtonApply.Visible = bState;
			if (bState)
			{
				// Pump based mode makes the pump editable and Raman read only, while Raman mode
				// based does the reverse; Stokes always comes from the laser.
				lmsTextBoxRaman.ReadOnly = lmsComboBoxCalculationMethod.SelectedIndex == (int)CalculationMethod.PumpStokes;
				lmsTextBoxPump.ReadOnly = !lmsTextBoxRaman.ReadOnly;
			}
			else
			{
				lmsTextBoxRaman.ReadOnly = true;
				lmsTextBoxPump.ReadOnly = true;
			}
			// While waiting for global calibration the dialog cannot be closed or recalculated.
			this.CloseBtnBox.Enabled = bState;
			lmsComboBoxCalculationMethod.Enabled = bState;
			// Repaints the form after the Tune button and the close box change.
			this.Invalidate();
		}

		private void UpdateEmissionState()
		{
			// The enabled picture is shown while the shutter is open and the disabled one while it
			// is closed; only one is visible at a time.
			if(_Laser.ShutterState.Get())
			{
				this.pictureBox1.Enabled = false;
				this.pictureBox1.Hide();
				this.pictureBox2.Enabled = true;
				this.pictureBox2.Show();
			}
			else
			{
				this.pictureBox2.Enabled = false;
				this.pictureBox2.Hide();
				this.pictureBox1.Enabled = true;
				this.pictureBox1.Show();
			}
		}

		private void btnStopTuning_Click(object sender, System.EventArgs e)
		{
			Command_CARSStopWLTuning cmdStop = new Command_CARSStopWLTuning();
			cmdStop.Do();
			SubjectManager.Update();
		}

		/// <summary>
		/// The out argument writes straight into m_dRaman, so a rejected entry still replaces the
		/// stored shift. TryParse gives 0 on failure, and a value of 0 or less is kept as well.
		/// </summary>
		private bool ParseRamanTextBox()
		{
			if (double.TryParse(lmsTextBoxRaman.Text, out m_dRaman))
			{
				if (m_dRaman > 0)
					return true;
				else
					lmsTextBoxRaman.ShowValidationMessage("Raman wavelength must be greater than 0.", Application.ProductName);
			}
			else
				lmsTextBoxRaman.ShowValidationMessage("Invalid number", Application.ProductName);
			return false;
		}

		/// <summary>
		/// The pump is parsed into a local and stored only when valid. It is checked against the
		/// Stokes value from the last laser reading, for example pump 1050 with Stokes 1040 is
		/// rejected.
		/// </summary>
		private bool ParsePumpTextBox()
		{
			double dValue;
			if (double.TryParse(lmsTextBoxPump.Text, out dValue))
			{
				// The pump must be shorter than the Stokes wavelength so the Raman shift stays
				// positive; equal values would give a shift of 0.
				if (dValue < m_dStokesWavelength)
				{
					if (dValue > 0)
					{
						m_dPumpWavelength = dValue;
						return true;
					}
					else
						lmsTextBoxPump.ShowValidationMessage("Pump wavelength must be greater than 0.", Application.ProductName);
				}
				else
					lmsTextBoxPump.ShowValidationMessage("Pump wavelength must be smaller than Stokes wavelength.", Application.ProductName);
			}
			else
				lmsTextBoxPump.ShowValidationMessage("Invalid number", Application.ProductName);
			return false;
		}
      
		/// <summary>
		/// The text boxes have SubmitTextOnLostFocus turned off, so these handlers run only on an
		/// explicit submit, not when focus leaves.
		/// </summary>
		private void txtPump_TextSubmitted( object sender, System.EventArgs e)
		{
			if (ParsePumpTextBox())
			{
				CalculateWavelength();
			}
		}

		private void txtRaman_TextSubmitted( object sender, System.EventArgs e)
		{
			if (ParseRamanTextBox())
			{
				CalculateWavelength();
			}		
		}

		/// <summary>
		/// Persists the choice and swaps which box is editable, but does not recalculate; the shown
		/// values stay until the next submit or Tune.
		/// </summary>
		private void cboCalculationMethod_SelectedIndexChanged( object sender, System.EventArgs e)
		{
			GUISubject.GUISubjectNode.Instance.CARSLaserCalculationMethod.Set(lmsComboBoxCalculationMethod.SelectedIndex);
			lmsTextBoxRaman.ReadOnly = lmsComboBoxCalculationMethod.SelectedIndex == (int)CalculationMethod.PumpStokes;
			lmsTextBoxPump.ReadOnly = !lmsTextBoxRaman.ReadOnly;
			lmsTextBoxStokes.ReadOnly = true;
		}

		private void CalculateWavelength()
		{
			// Any index other than the two listed skips both cases and only recomputes CARS from
			// the current pump and Stokes.
			switch ((CalculationMethod)lmsComboBoxCalculationMethod.SelectedIndex)
			{
				case CalculationMethod.PumpStokes:
					// Raman shift in 1/cm from wavelengths in nm, the 1e7 converting nm to cm.
					// Example: pump 800 nm, Stokes 1040 nm gives 1e7*(1/800 - 1/1040) = 2884.6
					// 1/cm.
					m_dRaman = 1e7 * (1 / m_dPumpWavelength - 1 / m_dStokesWavelength);
					lmsTextBoxRaman.Text = m_dRaman.ToString("0.0");
					break;
				case CalculationMethod.StokesRaman:
					// Inverse of the PumpStokes formula. Example: Raman 2884.6 1/cm with Stokes
					// 1040 nm gives back a pump of about 800.0 nm.
					m_dPumpWavelength = 1 / ((m_dRaman / 1e7) + 1 / m_dStokesWavelength);
					lmsTextBoxPump.Text = m_dPumpWavelength.ToString("0.0");
					break;
			}
			// Anti-Stokes signal at 2/pump - 1/Stokes. Example: pump 800 nm, Stokes 1040 nm gives
			// 1/(0.0025 - 0.00096154), about 650.0 nm.
			m_dCARSWavelength = 1 / (2 / m_dPumpWavelength - 1 / m_dStokesWavelength);
			lmsTextBoxCARS.Text = m_dCARSWavelength.ToString("0.0");
			lmsButtonApply.Enabled = true;
		}

		/// <summary>
		/// Each block handles one entry independently, so several labels can change in one call.
		/// The order matters only for the target and tuning blocks.
		/// </summary>
		private void Observer_UpdateEvent(object sender, EventArgs e)
		{
			if (_Observer.HasEntryChanged(_Laser.Wavelength))
			{
				// Besides the label, this refreshes m_dPumpWavelength, but the calculator's pump
				// text box keeps its old text.
				lmsLabelPumpWaveValue.Text = GetPumpLaserWavelength().ToString("#.#") + " nm";
			}

			if (_Observer.HasEntryChanged(_Laser.OutputPower))
			{
				lmsLabelPumpPowerValue.Text = GetPumpLaserPower().ToString("#.#") + " mW";
			}

			if (_Observer.HasEntryChanged(_Laser.PumpWavelength))
			{
				// Likewise refreshes m_dStokesWavelength, which the next calculation and pump
				// check use, while the Stokes text box keeps its old text.
				lmsLabelStokesWaveValue.Text = GetStokesLaserWavelength().ToString("#.#") + " nm";
			}

			if (_Observer.HasEntryChanged(_Laser.PumpOutputPower))
			{
				lmsLabelStokesPowerValue.Text = GetStokesLaserPower().ToString("#.#") + " mW";
			}

			if (_Observer.HasEntryChanged(_Laser.ShutterState))
			{
				m_ButtonShutter.Checked = _Laser.ShutterState.Value;
				// The observer path sets the button and label from the laser, while a local click
				// sets them in ButtonShutter_MouseUp.
				lmsLabelShutterValue.Text = _Laser.ShutterState.Value?"open":"closed";
				UpdateEmissionState();
			}

			if (_Observer.HasEntryChanged(_Laser.Humidity))
			{
				lmsLabelHumidityValue.Text = GetHumidityText();
			}

			if (_Observer.HasEntryChanged(_Laser.TargetWavelength))
			{
				// The target is refreshed before the tuning text is rebuilt, because that text
				// includes the target for the tuning state.
				m_nTargetWavelength = _Laser.TargetWavelength.Get();
				ELaserTuningStatus nState = (ELaserTuningStatus)_Laser.TuningState.Value;
				lmsLabelTuningState.Text = TuningStateToString(nState);
			}
            
			if (_Observer.HasEntryChanged(_Laser.Temperature))
			{
				lmsLabelTemperatureValue.Text = GetTemperatureText();
			}

			if (_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.LaserList.WaitingForGlobalCalibration))
			{
				// A pending global calibration hides Tune, locks both inputs and disables the
				// close box until the entry turns false.
				if (ServerStateNode_Root.Instance.Confocal.LaserList.WaitingForGlobalCalibration.Value == true)
				{
					EnableCalculator(false);
				}
				else
				{
					EnableCalculator(true);
				}
			}

			if (_Observer.HasEntryChanged(_Laser.TuningState))
			{
				ELaserTuningStatus nState = (ELaserTuningStatus)_Laser.TuningState.Value;
				lmsLabelTuningState.Text = TuningStateToString(nState);
			}
		}

		private string TuningStateToString(ELaserTuningStatus nState)
		{
			// Each known status maps to a fixed text. Only the tuning status includes a number,
			// taken from m_nTargetWavelength.
			string strState = "";
            switch (nState)
            {
			    case ELaserTuningStatus.LTS_OK:
                    strState = "ok";
    				break;
			    case ELaserTuningStatus.LTS_TUNING:
                    // The target wavelength is stored in tenths of a nanometre, so 8003 shows as
                    // "tuning 800.3 nm".
                    double dWave = m_nTargetWavelength * 0.1;
				    strState = "tuning " + dWave.ToString("#.#") + " nm";
				    break;
			    case ELaserTuningStatus.LTS_OPTIMIZING:
                    strState = "optimizing";
				    break;
			    case ELaserTuningStatus.LTS_BYPASS:
                    strState = "bypass";
				    break;
			    case ELaserTuningStatus.LTS_OUT_OF_RANGE:
                    strState = "out of range";
				    break;
			    case ELaserTuningStatus.LTS_NOT_CONNECTED:
                    strState = "not connected";
				    break;
			    case ELaserTuningStatus.LTS_ADJUSTING:
                    strState = "adjusting";
				    break;
				case ELaserTuningStatus.LTS_WAITING_FOR_PUMP:
                    strState = "wait for pump";
				    break;
				case ELaserTuningStatus.LTS_NO_PUMP:
                    strState = "no pump";
				    break;
				case ELaserTuningStatus.LTS_TUNING_OFF:
                    strState = "tuning off";
				    break;

				case ELaserTuningStatus.LTS_RECOVER:
                    strState = "recover";
    				break;
				default:
                    // Any status not listed is shown by its raw number, as "step 12".
                    int nTmp = (int)nState;
					strState = "step " + nTmp.ToString();
					break;
            }
            return strState;
		}

		/// <summary>
		/// Example: 900 nm gives "Use CARS1200 filter", because no space is inserted before the
		/// number. Exactly 880 nm falls in the first range.
		/// </summary>
		private void UpdateFilterSelection(double dWavelength)
		{
			lmsLabelFilterSelection.Text = "Use CARS";
			// Pump wavelengths from 760 to 880 nm pick one filter and over 880 up to 945 nm pick
			// the other; outside both ranges the label reads "Use CARS filter" with no number.
			if (760 <= dWavelength && dWavelength <= 880)
				lmsLabelFilterSelection.Text += "2000";
			if (880 < dWavelength && dWavelength <= 945)
				lmsLabelFilterSelection.Text += "1200";
			lmsLabelFilterSelection.Text += " filter";
		}

		private void SetPumpLaserWavelength(double val)
		{
			// The laser holds wavelength in tenths of a nanometre, so 800.25 nm is sent as 8003
			// after rounding.
			_Laser.Wavelength.Value = System.Convert.ToInt32(val*10);
		}


        private double GetPumpLaserWavelength()
        {
			// Reading the laser also overwrites the calculator's pump value, so a laser update
			// replaces what the calculator uses next.
			m_dPumpWavelength = _Laser.Wavelength.Value / 10.0;
			return m_dPumpWavelength;
        }

        private double GetStokesLaserWavelength()
        {
			// The laser's PumpWavelength entry is shown as the Stokes wavelength; reading it also
			// refreshes the Stokes value used by the calculator.
			m_dStokesWavelength = _Laser.PumpWavelength.Value / 10.0;
			return m_dStokesWavelength;
        }

        /// <summary>
        /// Power values are passed through as reported; the labels append " mW".
        /// </summary>
        private double GetPumpLaserPower()
        {
			return _Laser.OutputPower.Value;
        }

        private double GetStokesLaserPower()
        {
			return _Laser.PumpOutputPower.Value;
        }

        private string GetTemperatureText()
        {
            double Val = (double)_Laser.Temperature.Value;

            // -1 means no reading and is shown as "-".
            if(Val != -1)
                return Val.ToString("#.#");
            else
                return "-";        
        }

        /// <summary>
        /// Uses the same rule as temperature, so -1 shows as "-".
        /// </summary>
        private string GetHumidityText()
        {
            double Val = (double)_Laser.Humidity.Value;

            if(Val != -1)
                return Val.ToString("#.#");
            else
                return "-";        
        }
		private void ButtonShutter_CheckedChanged(object sender, System.EventArgs e)
		{

		}

		private void ButtonShutter_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			//After more than 1 sec shutter gets opened
			if (!m_ButtonShutter.Checked)
			{
				// The flag is only set when the shutter is closed, so a press on an open shutter
				// ends in the close branch on release.
				m_bTimerRunning = true;
				m_Timer.Start();
			}
		}

		/// <summary>
		/// The timer is stopped and read even when MouseDown did not start it. m_bTimerRunning then
		/// stays false, so the close branch is taken.
		/// </summary>
		private void ButtonShutter_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{ 
			double t = 0;
			m_Timer.Stop();
			t = m_Timer.ElapsedTime();
			// A press held more than 1 second, as measured by the timer, opens the shutter; any
			// shorter press, or any press while it is open, closes it.
			if (((t > 1) && m_bTimerRunning))
			{
				m_ButtonShutter.Checked = true;
				lmsLabelShutterValue.Text = "open";                
				m_bTimerRunning = false;
				// The button and label are already updated above; only the laser write and the
				// image swap depend on _Laser.
				if (_Laser != null)
				{
					_Laser.ShutterState.Set(true);
					// Consumes the change this dialog has just made, so the observer does not
					// repeat the same update.
					_Observer.Update();
					UpdateEmissionState();
				}
			}
			else
			{
				m_ButtonShutter.Checked = false;            
				lmsLabelShutterValue.Text = "closed";
				m_bTimerRunning = false;
				if (_Laser != null)
				{
					_Laser.ShutterState.Set(false);
					_Observer.Update();
					UpdateEmissionState();
				}
			}
		}

		/// <summary>
		/// Builds and lays out the controls, which are grouped into current values, calculator and
		/// status frames. Several initial texts come from laser reads. The pump wavelength label
		/// runs GetPumpLaserWavelength before the pump text box reads m_dPumpWavelength, and that
		/// order is why the box shows the laser value. The Raman and CARS boxes show 0.0 until the
		/// constructor calls CalculateWavelength. The shutter, emission images and tuning label are
		/// also seeded from the laser here, so _Laser must not be null.
		/// </summary>
		private void InitializeComponent()
		{
            lmsFrameLabelCurrLaser = new VelmeTro.GUI.RALVONOFrameLabel();
            lmsLabelShutterValue = new VelmeTro.GUI.LMSLabel();
            lmsLabelShutter = new VelmeTro.GUI.LMSLabel();
            lmsLabelMode = new VelmeTro.GUI.LMSLabel();
            lmsLabelTemperature = new VelmeTro.GUI.LMSLabel();
            lmsLabelHumidityValue = new VelmeTro.GUI.LMSLabel();
            pictureBox2 = new System.Windows.Forms.PictureBox();
            pictureBox1 = new System.Windows.Forms.PictureBox();
            lmsLabelTemperatureValue = new VelmeTro.GUI.LMSLabel();
            lmsLabelFilterSelection = new VelmeTro.GUI.LMSLabel();
            lmsLabelTuningState = new VelmeTro.GUI.LMSLabel();
            m_ButtonShutter = new VelmeTro.GUI.LMSStateInfoControl();
            lmsFrameLabelCurrValue = new VelmeTro.GUI.RALVONOFrameLabel();
            lmsLabelPumpPowerValue = new VelmeTro.GUI.LMSLabel();
            lmsLabelPumpWaveValue = new VelmeTro.GUI.LMSLabel();
            lmsLabelStokesPowerValue = new VelmeTro.GUI.LMSLabel();
            lmsLabelStokesWaveValue = new VelmeTro.GUI.LMSLabel();
            lmsLabelStokesInfo = new VelmeTro.GUI.LMSLabel();
            lmsLabelPumpInfo = new VelmeTro.GUI.LMSLabel();
            lmsLabelWavelengthInfo = new VelmeTro.GUI.LMSLabel();
            lmsLabelOutputPowerInfo = new VelmeTro.GUI.LMSLabel();
            lmsLabelHumidity = new VelmeTro.GUI.LMSLabel();
            lmsButtonApply = new VelmeTro.GUI.LMSButton();
            lmsComboBoxCalculationMethod = new VelmeTro.GUI.LMSComboBox();
            lmsLabelCalculationMethod = new VelmeTro.GUI.LMSLabel();
            lmsTextBoxCARS = new VelmeTro.GUI.RALVONOTextBox();
            lmsLabelCARS = new VelmeTro.GUI.LMSLabel();
            lmsTextBoxRaman = new VelmeTro.GUI.RALVONOTextBox();
            lmsLabelRaman = new VelmeTro.GUI.LMSLabel();
            lmsTextBoxStokes = new VelmeTro.GUI.RALVONOTextBox();
            lmsLabelStokes = new VelmeTro.GUI.LMSLabel();
            lmsTextBoxPump = new VelmeTro.GUI.RALVONOTextBox();
            lmsLabelPump = new VelmeTro.GUI.LMSLabel();
            lmsFrameLabelCalculator = new VelmeTro.GUI.RALVONOFrameLabel();
            lmsFrameLabelCurrLaser.SuspendLayout();
            lmsFrameLabelCurrValue.SuspendLayout();
            this.SuspendLayout();
            // 
            // MinimizeBtnBox
            // 
            this.MinimizeBtnBox.Location = new System.Drawing.Point(473, 5);
            this.MinimizeBtnBox.Name = "MinimizeBtnBox";
            // 
            // MaximizeBtnBox
            // 
            this.MaximizeBtnBox.Location = new System.Drawing.Point(490, 5);
            this.MaximizeBtnBox.Name = "MaximizeBtnBox";
            // 
            // CloseBtnBox
            // 
            this.CloseBtnBox.Location = new System.Drawing.Point(507, 5);
            this.CloseBtnBox.Name = "CloseBtnBox";
            // 
            // lmsFrameLabelCurrValue
            // 
            this.lmsFrameLabelCurrValue.Controls.Add(this.lmsLabelPumpPowerValue);
            this.lmsFrameLabelCurrValue.Controls.Add(this.lmsLabelPumpWaveValue);
            this.lmsFrameLabelCurrValue.Controls.Add(this.lmsLabelStokesPowerValue);
            this.lmsFrameLabelCurrValue.Controls.Add(this.lmsLabelStokesWaveValue);
            this.lmsFrameLabelCurrValue.Controls.Add(this.lmsLabelStokesInfo);
            this.lmsFrameLabelCurrValue.Controls.Add(this.lmsLabelPumpInfo);
            this.lmsFrameLabelCurrValue.Controls.Add(this.lmsLabelWavelengthInfo);
            this.lmsFrameLabelCurrValue.Controls.Add(this.lmsLabelOutputPowerInfo);
            this.lmsFrameLabelCurrValue.LMSContextMenu = null;
            this.lmsFrameLabelCurrValue.Location = new System.Drawing.Point(40, 52);
            this.lmsFrameLabelCurrValue.Name = "lmsFrameLabelCurrValue";
            this.lmsFrameLabelCurrValue.Size = new System.Drawing.Size(440, 126);
            this.lmsFrameLabelCurrValue.TabIndex = 11;
            this.lmsFrameLabelCurrValue.Text = "Current laser value";
            // 
            // lmsLabelStokesInfo
            // 
            this.lmsLabelStokesInfo.LMSContextMenu = null;
            this.lmsLabelStokesInfo.Location = new System.Drawing.Point(264, 24);
            this.lmsLabelStokesInfo.Name = "lmsLabelStokesInfo";
            this.lmsLabelStokesInfo.Size = new System.Drawing.Size(88, 16);
            this.lmsLabelStokesInfo.TabIndex = 11;
            this.lmsLabelStokesInfo.Text = "Stokes";
            this.lmsLabelStokesInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lmsLabelStokesWaveValue
            // 
            this.lmsLabelStokesWaveValue.LMSContextMenu = null;
            this.lmsLabelStokesWaveValue.Location = new System.Drawing.Point(264, 56);
            this.lmsLabelStokesWaveValue.Name = "lmsLabelStokesWaveValue";
            this.lmsLabelStokesWaveValue.Size = new System.Drawing.Size(88, 16);
            this.lmsLabelStokesWaveValue.TabIndex = 12;
            this.lmsLabelStokesWaveValue.Text = this.GetStokesLaserWavelength().ToString("#.#") + " nm";
            this.lmsLabelStokesWaveValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lmsLabelStokesPowerValue
            // 
            this.lmsLabelStokesPowerValue.LMSContextMenu = null;
            this.lmsLabelStokesPowerValue.Location = new System.Drawing.Point(264, 86);
            this.lmsLabelStokesPowerValue.Name = "lmsLabelStokesPowerValue";
            this.lmsLabelStokesPowerValue.Size = new System.Drawing.Size(88, 16);
            this.lmsLabelStokesPowerValue.TabIndex = 13;
            this.lmsLabelStokesPowerValue.Text = this.GetStokesLaserPower().ToString("#.#") + " mW";
            this.lmsLabelStokesPowerValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lmsLabelPumpInfo
            // 
            this.lmsLabelPumpInfo.LMSContextMenu = null;
            this.lmsLabelPumpInfo.Location = new System.Drawing.Point(88, 24);
            this.lmsLabelPumpInfo.Name = "lmsLabelPumpInfo";
            this.lmsLabelPumpInfo.Size = new System.Drawing.Size(88, 16);
            this.lmsLabelPumpInfo.TabIndex = 0;
            this.lmsLabelPumpInfo.Text = "Pump";
            this.lmsLabelPumpInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lmsLabelWavelengthInfo
            // 
            this.lmsLabelWavelengthInfo.LMSContextMenu = null;
            this.lmsLabelWavelengthInfo.Location = new System.Drawing.Point(12, 56);
            this.lmsLabelWavelengthInfo.Name = "lmsLabelWavelengthInfo";
            this.lmsLabelWavelengthInfo.Size = new System.Drawing.Size(88, 16);
            this.lmsLabelWavelengthInfo.TabIndex = 0;
            this.lmsLabelWavelengthInfo.Text = "Wavelength";
            this.lmsLabelWavelengthInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lmsLabelOutputPowerInfo
            // 
            this.lmsLabelOutputPowerInfo.LMSContextMenu = null;
            this.lmsLabelOutputPowerInfo.Location = new System.Drawing.Point(12, 86);
            this.lmsLabelOutputPowerInfo.Name = "lmsLabelOutputPowerInfo";
            this.lmsLabelOutputPowerInfo.Size = new System.Drawing.Size(88, 16);
            this.lmsLabelOutputPowerInfo.TabIndex = 0;
            this.lmsLabelOutputPowerInfo.Text = "Output power";
            this.lmsLabelOutputPowerInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lmsLabelPumpWaveValue
            // 
            this.lmsLabelPumpWaveValue.LMSContextMenu = null;
            this.lmsLabelPumpWaveValue.Location = new System.Drawing.Point(88, 56);
            this.lmsLabelPumpWaveValue.Name = "lmsLabelPumpWaveValue";
            this.lmsLabelPumpWaveValue.Size = new System.Drawing.Size(88, 16);
            this.lmsLabelPumpWaveValue.TabIndex = 14;
            this.lmsLabelPumpWaveValue.Text = this.GetPumpLaserWavelength().ToString("#.#") + " nm";
            this.lmsLabelPumpWaveValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lmsLabelPumpPowerValue
            // 
            this.lmsLabelPumpPowerValue.LMSContextMenu = null;
            this.lmsLabelPumpPowerValue.Location = new System.Drawing.Point(88, 86);
            this.lmsLabelPumpPowerValue.Name = "lmsLabelPumpPowerValue";
            this.lmsLabelPumpPowerValue.Size = new System.Drawing.Size(88, 16);
            this.lmsLabelPumpPowerValue.TabIndex = 15;
            this.lmsLabelPumpPowerValue.Text = this.GetPumpLaserPower().ToString("#.#") + " mW";
            this.lmsLabelPumpPowerValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lmsFrameLabelCalculator
            // 
            this.lmsFrameLabelCalculator.Controls.Add(this.lmsLabelPump);
            this.lmsFrameLabelCalculator.Controls.Add(this.lmsTextBoxPump);
            this.lmsFrameLabelCalculator.Controls.Add(this.lmsLabelStokes);
            this.lmsFrameLabelCalculator.Controls.Add(this.lmsTextBoxStokes);
            this.lmsFrameLabelCalculator.Controls.Add(this.lmsLabelRaman);
            this.lmsFrameLabelCalculator.Controls.Add(this.lmsTextBoxRaman);
            this.lmsFrameLabelCalculator.Controls.Add(this.lmsLabelCARS);
            this.lmsFrameLabelCalculator.Controls.Add(this.lmsTextBoxCARS);
            this.lmsFrameLabelCalculator.Controls.Add(this.lmsLabelCalculationMethod);
            this.lmsFrameLabelCalculator.Controls.Add(this.lmsButtonApply);
            this.lmsFrameLabelCalculator.Controls.Add(this.lmsComboBoxCalculationMethod);
            this.lmsFrameLabelCalculator.Controls.Add(this.lmsLabelFilterSelection);
            this.lmsFrameLabelCalculator.Text = "CARS calculator";
            this.lmsFrameLabelCalculator.Location = new System.Drawing.Point(40, this.lmsFrameLabelCurrValue.Bottom + 5);
            this.lmsFrameLabelCalculator.Size = new System.Drawing.Size(440, 145);
            // 
            // lmsLabelPump
            // 
            this.lmsLabelPump.Text = "Pump (nm):";
            this.lmsLabelPump.Location = new System.Drawing.Point(46, 25);
            this.lmsLabelPump.Size = new System.Drawing.Size(70, 20);
            // 
            // lmsTextBoxPump
            // 
            this.lmsTextBoxPump.TextSubmitted += new System.EventHandler(this.txtPump_TextSubmitted);
            this.lmsTextBoxPump.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lmsTextBoxPump.SubmitTextOnLostFocus = false;
            this.lmsTextBoxPump.Location = new System.Drawing.Point(130, 23);
            this.lmsTextBoxPump.Size = new System.Drawing.Size(60, 20);
            this.lmsTextBoxPump.Text = m_dPumpWavelength.ToString("0.0");
            // 
            // lmsLabelStokes
            // 
            this.lmsLabelStokes.Text = "Stokes (nm):";
            this.lmsLabelStokes.Location = new System.Drawing.Point(46, 55);
            this.lmsLabelStokes.Size = new System.Drawing.Size(70, 20);
            // 
            // lmsTextBoxStokes
            // 
            this.lmsTextBoxStokes.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lmsTextBoxStokes.SubmitTextOnLostFocus = false;
            this.lmsTextBoxStokes.Location = new System.Drawing.Point(130, 53);
            this.lmsTextBoxStokes.Size = new System.Drawing.Size(60, 20);
            this.lmsTextBoxStokes.Text = this.GetStokesLaserWavelength().ToString("#.#");
            // 
            // lmsLabelRaman
            // 
            this.lmsLabelRaman.Text = "Raman (1/cm):";
            this.lmsLabelRaman.Location = new System.Drawing.Point(250, 25);
            this.lmsLabelRaman.Size = new System.Drawing.Size(70, 20);
            // 
            // lmsTextBoxRaman
            // 
            this.lmsTextBoxRaman.TextSubmitted += new System.EventHandler(this.txtRaman_TextSubmitted);
            this.lmsTextBoxRaman.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lmsTextBoxRaman.SubmitTextOnLostFocus = false;
            this.lmsTextBoxRaman.Location = new System.Drawing.Point(322, 23);
            this.lmsTextBoxRaman.Size = new System.Drawing.Size(60, 20);
            this.lmsTextBoxRaman.Text = m_dRaman.ToString("0.0");
            // 
            // lmsLabelCARS
            // 
            this.lmsLabelCARS.Text = "CARS (nm):";
            this.lmsLabelCARS.Location = new System.Drawing.Point(250, 55);
            this.lmsLabelCARS.Size = new System.Drawing.Size(70, 20);
            // 
            // lmsTextBoxCARS
            // 
            this.lmsTextBoxCARS.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lmsTextBoxCARS.ReadOnly = true;
            this.lmsTextBoxCARS.Location = new System.Drawing.Point(322, 53);
            this.lmsTextBoxCARS.Size = new System.Drawing.Size(60, 20);
            this.lmsTextBoxCARS.Text = m_dCARSWavelength.ToString("0.0");
            // 
            // lmsLabelCalculationMethod
            // 
            this.lmsLabelCalculationMethod.Text = "Calculation method:";
            this.lmsLabelCalculationMethod.Location = new System.Drawing.Point(46, 84);
            this.lmsLabelCalculationMethod.Size = new System.Drawing.Size(94, 20);
            // 
            // lmsComboBoxCalculationMethod
            // 
            this.lmsComboBoxCalculationMethod.Items.Add("Pump based");
            this.lmsComboBoxCalculationMethod.Items.Add("Raman mode based");
            this.lmsComboBoxCalculationMethod.SelectedIndexChanged += new System.EventHandler(this.cboCalculationMethod_SelectedIndexChanged);
            this.lmsComboBoxCalculationMethod.SelectedIndex = 0;
            this.lmsComboBoxCalculationMethod.Location = new System.Drawing.Point(143, 80);
            this.lmsComboBoxCalculationMethod.Size= new System.Drawing.Size(160, 20);
            // 
            // lmsButtonApply
            // 
            this.lmsButtonApply.Text = "Tune";
            this.lmsButtonApply.Click += new System.EventHandler(this.btnApply_Click);
            this.lmsButtonApply.Location = new System.Drawing.Point(322, 78);
            this.lmsButtonApply.Size = new System.Drawing.Size(60, 20);
            //
            // lmsLabelFilterSelection
            // 		
            this.lmsLabelFilterSelection.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
            this.lmsLabelFilterSelection.LMSContextMenu = null;
            this.lmsLabelFilterSelection.Location = new System.Drawing.Point(120, lmsComboBoxCalculationMethod.Bottom + 10);
            this.lmsLabelFilterSelection.Name = "lmsLabelFilterSelection";
            this.lmsLabelFilterSelection.Size = new System.Drawing.Size(200, 16);
            this.lmsLabelFilterSelection.TabIndex = 11;
            this.lmsLabelFilterSelection.ForeColor = VelmeTro.General.LMSColor.Red;
            this.UpdateFilterSelection(this.GetPumpLaserWavelength());
            this.lmsLabelFilterSelection.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lmsFrameLabelCurrLaser
            // 
            this.lmsFrameLabelCurrLaser.Controls.Add(this.lmsLabelShutterValue);
            this.lmsFrameLabelCurrLaser.Controls.Add(this.lmsLabelShutter);
            this.lmsFrameLabelCurrLaser.Controls.Add(this.lmsLabelMode);
            this.lmsFrameLabelCurrLaser.Controls.Add(this.lmsLabelTemperature);
            this.lmsFrameLabelCurrLaser.Controls.Add(this.m_ButtonShutter);
            this.lmsFrameLabelCurrLaser.Controls.Add(this.lmsLabelHumidityValue);
            this.lmsFrameLabelCurrLaser.Controls.Add(this.lmsLabelHumidity);
            this.lmsFrameLabelCurrLaser.Controls.Add(this.pictureBox2);
            this.lmsFrameLabelCurrLaser.Controls.Add(this.pictureBox1);
            this.lmsFrameLabelCurrLaser.Controls.Add(this.lmsLabelTemperatureValue);
            this.lmsFrameLabelCurrLaser.Controls.Add(this.lmsLabelTuningState);
            this.lmsFrameLabelCurrLaser.LMSContextMenu = null;
            this.lmsFrameLabelCurrLaser.Location = new System.Drawing.Point(40, lmsFrameLabelCalculator.Bottom + 5);
            this.lmsFrameLabelCurrLaser.Name = "lmsFrameLabelCurrLaser";
            this.lmsFrameLabelCurrLaser.Size = new System.Drawing.Size(440, 200);
            this.lmsFrameLabelCurrLaser.TabIndex = 0;
            this.lmsFrameLabelCurrLaser.Text = "Status";
            // 
            // m_ButtonShutter
            //  
            this.m_ButtonShutter.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
            this.m_ButtonShutter.FixSize = VelmeTro.GUI.StateInfoSize.Midi;
            this.m_ButtonShutter.ForeColor = System.Drawing.Color.White;
            this.m_ButtonShutter.LMSContextMenu = null;
            this.m_ButtonShutter.Location = new System.Drawing.Point(270, lmsFrameLabelCurrLaser.Size.Height - 50);
            this.m_ButtonShutter.Name = "m_ButtonShutter";
            this.m_ButtonShutter.Size = new System.Drawing.Size(130, 35);
            this.m_ButtonShutter.TabIndex = 10;
            this.m_ButtonShutter.Text = "Activate Laser";
            this.m_ButtonShutter.Checked = _Laser.ShutterState.Value;
            enabler = new ScanDependentEnabler(m_ButtonShutter);
            ToolTip tip = new ToolTip();
            this.m_ButtonShutter.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ButtonShutter_MouseDown);
            this.m_ButtonShutter.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ButtonShutter_MouseUp);
            tip.SetToolTip(m_ButtonShutter, "Click longer than 1 sec, to open shutter. Click to close shutter.");
            tip.Active = true;
            //
            // lmsLabelShutterValue
            // 
            this.lmsLabelShutterValue.LMSContextMenu = null;
            this.lmsLabelShutterValue.Location = new System.Drawing.Point(120, 124);
            this.lmsLabelShutterValue.Name = "lmsLabelShutterValue";
            this.lmsLabelShutterValue.Size = new System.Drawing.Size(148, 16);
            this.lmsLabelShutterValue.TabIndex = 17;
            this.lmsLabelShutterValue.Text = _Laser.ShutterState.Value?"open":"closed";
            this.lmsLabelShutterValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // lmsLabelShutter
            // 
            this.lmsLabelShutter.LMSContextMenu = null;
            this.lmsLabelShutter.Location = new System.Drawing.Point(32, 124);
            this.lmsLabelShutter.Name = "lmsLabelShutter";
            this.lmsLabelShutter.Size = new System.Drawing.Size(72, 16);
            this.lmsLabelShutter.TabIndex = 16;
            this.lmsLabelShutter.Text = "Shutter:";
            //
            // lmsLabelMode
            // 
            this.lmsLabelMode.LMSContextMenu = null;
            this.lmsLabelMode.Location = new System.Drawing.Point(32, 80);
            this.lmsLabelMode.Name = "lmsLabelMode";
            this.lmsLabelMode.Size = new System.Drawing.Size(72, 16);
            this.lmsLabelMode.TabIndex = 15;
            this.lmsLabelMode.Text = "Status:";
            //
            // lmsLabelTemperature
            // 
            this.lmsLabelTemperature.LMSContextMenu = null;
            this.lmsLabelTemperature.Location = new System.Drawing.Point(32, 36);
            this.lmsLabelTemperature.Name = "lmsLabelTemperature";
            this.lmsLabelTemperature.Size = new System.Drawing.Size(100, 16);
            this.lmsLabelTemperature.TabIndex = 14;
            this.lmsLabelTemperature.Text = "Temperature (°C):";
            //
            // lmsLabelTemperatureValue
            // 
            this.lmsLabelTemperatureValue.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
            this.lmsLabelTemperatureValue.LMSContextMenu = null;
            this.lmsLabelTemperatureValue.Location = new System.Drawing.Point(120, 36);
            this.lmsLabelTemperatureValue.Name = "lmsLabelTemperatureValue";
            this.lmsLabelTemperatureValue.Size = new System.Drawing.Size(148, 16);
            this.lmsLabelTemperatureValue.TabIndex = 11;
            this.lmsLabelTemperatureValue.Text = GetTemperatureText();
            this.lmsLabelTemperatureValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // lmsLabelHumidity
            // 
            this.lmsLabelHumidity.LMSContextMenu = null;
            this.lmsLabelHumidity.Location = new System.Drawing.Point(32, 168);
            this.lmsLabelHumidity.Name = "lmsLabelHumidity";
            this.lmsLabelHumidity.Size = new System.Drawing.Size(100, 15);
            this.lmsLabelHumidity.TabIndex = 13;
            this.lmsLabelHumidity.Text = "Humidity (%):";
            //
            // lmsLabelHumidityValue
            // 
            this.lmsLabelHumidityValue.LMSContextMenu = null;
            this.lmsLabelHumidityValue.Location = new System.Drawing.Point(120, 168);
            this.lmsLabelHumidityValue.Name = "lmsLabelHumidity";
            this.lmsLabelHumidityValue.Size = new System.Drawing.Size(148, 16);
            this.lmsLabelHumidityValue.TabIndex = 12;
            this.lmsLabelHumidityValue.Text = GetHumidityText();
            this.lmsLabelHumidityValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
            this.pictureBox2.Enabled = false;
            this.pictureBox2.Location = new System.Drawing.Point(288, 33);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(96, 88);
            this.pictureBox2.TabIndex = 0;
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Enabled = false;
            this.pictureBox1.Location = new System.Drawing.Point(288, 31);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(96, 88);
            this.pictureBox1.TabIndex = 12;
            this.pictureBox1.TabStop = false;

            pictureBox1.Image = (System.Drawing.Image)ResLibrary.ResObj.Instance.GetBitmap("ID_DIALOG_MP_LASER_EMMISSION_DISABLE");
            pictureBox2.Image = (System.Drawing.Image)ResLibrary.ResObj.Instance.GetBitmap("ID_DIALOG_MP_LASER_EMMISSION");
            UpdateEmissionState();

            lmsLabelTuningState.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
            lmsLabelTuningState.LMSContextMenu = null;
            lmsLabelTuningState.Location = new System.Drawing.Point(120, 80);
            lmsLabelTuningState.Name = "lmsLabelTuningState";
            lmsLabelTuningState.Size = new System.Drawing.Size(148, 16);
            lmsLabelTuningState.TabIndex = 8;
            lmsLabelTuningState.Text = TuningStateToString((ELaserTuningStatus)_Laser.TuningState.Value);
            lmsLabelTuningState.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ModuleCARSLaser
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(528, 562);
            this.Controls.Add(this.lmsFrameLabelCurrValue);
            this.Controls.Add(this.lmsFrameLabelCurrLaser);
            this.Controls.Add(this.lmsFrameLabelCalculator);
            this.MaximizeButton = false;
            this.MinimizeButton = false;
            this.Resizeable = false;
            this.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleCARS_PicoEmeraldConfig");
            this.Controls.SetChildIndex(this.lmsFrameLabelCurrLaser, 0);
            this.Controls.SetChildIndex(this.lmsFrameLabelCurrValue, 0);
            this.Controls.SetChildIndex(this.MinimizeBtnBox, 0);
            this.Controls.SetChildIndex(this.MaximizeBtnBox, 0);
            this.Controls.SetChildIndex(this.CloseBtnBox, 0);
            this.Controls.SetChildIndex(this.lmsFrameLabelCalculator, 0);
            this.lmsFrameLabelCurrLaser.ResumeLayout(false);
            this.lmsFrameLabelCurrValue.ResumeLayout(false);
            this.ResumeLayout(false);
		}
		
		/// <summary>
		/// Values match the combo box item order and the stored calculation method index.
		/// </summary>
		private enum CalculationMethod
		{
			/// <summary>
			/// Index 0 is the "Pump based" item and StokesRaman is the "Raman mode based" item.
			/// </summary>
			PumpStokes = 0,
			StokesRaman
		}
	}
}
