/*
 * Builds a configuration form for an OPO laser that both shows and edits the laser's state held in
 * a hardware-server node. The constructor stores that node and registers one observer on its
 * wavelength, power, shutter, bypass, tuning and range entries, plus two shared flags. After that,
 * every observer update runs Observer_UpdateEvent, which refreshes only the labels whose entries
 * changed. User edits go the other way: the track bar, numeric box, shutter controls and Tune
 * button write node values and then call SubjectManager.Update to spread the change. Laser
 * wavelengths are held as integers in tenths of a nanometre, while the numeric box and the pending
 * value work in whole nanometres.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

using VelmeTro.GUI;
using VelmeTro.General;
using HWServerConnection;
using SoftwarePatterns;
using GUISubject;
using BRABETIX;

namespace LASLife.Modules
{
	/// <summary>
	/// Main configuration module for the FSOPO Laser
	/// </summary>
    public class ModuleFSOPOLaser : LMSForm
    {
        /// <summary>
        /// The single observer that drives all UI refresh; only entries registered on it in the
        /// constructor can trigger Observer_UpdateEvent.
        /// </summary>
        private IObserver _Observer;
        
        #region Members
        /// <summary>
        /// wavelength selected by the user, applied to the laser when tuning
        /// </summary>
        private double dOPOWavelength = -1;
        #endregion
        
        /// <summary>
        /// Default constructor
        /// </summary>
        public ModuleFSOPOLaser(ServerStateNode_Laser Laser)
        {
            // hw server reference
            _Laser = Laser;

            // _Laser must be assigned before this point and before InitializeComponent, because
            // both the registrations and the designer code read its entries.
            _Observer = SubjectManager.CreateObserver("ModuleFSOPOLaser");
            _Observer.UpdateEvent += new ObserverUpdateHandler(Observer_UpdateEvent);
            _Observer.Register(_Laser.Wavelength);     
			_Observer.Register(_Laser.OutputPower);

            _Observer.Register(_Laser.ShutterState);
            _Observer.Register(_Laser.PowerState);
            _Observer.Register(_Laser.TuningState);
            _Observer.Register(_Laser.PumpOutputPower);

            _Observer.Register(_Laser.PumpShutterState);
            _Observer.Register(_Laser.PumpWavelength);
            _Observer.Register(_Laser.BypassMode);
            _Observer.Register(_Laser.TuningRangeLimitMin);
            _Observer.Register(_Laser.TuningRangeLimitMax);

            // Registered so calibration changes also raise an update event, although the handler
            // only consumes this entry's change flag.
            _Observer.Register(ServerStateNode_Root.Instance.Confocal.LaserList.WaitingForGlobalCalibration);
            // Shared flag recording whether the MP laser dialog is open; its changes enable or
            // disable the MP link label.
            _Observer.Register(GUISubjectNode.Instance.MPLaserDlg);

            Text = "FSOPO Laser Configuration";

            //
            // required by designer auto generation
            //
            InitializeComponent();
            // Must run after InitializeComponent: it adds the MP link label to the form's Controls
            // on top of the designer-built layout.
            InitializeAddendumComponent();

            // check & set state of tune/ adjust buttons ( depands on Bypass mode )
            UpdateWLTuningButton();

            LinkHelp("DLG_acquire_opo_laser_configuration.html");

            Shown += new EventHandler(ModuleFSOPOLaser_Shown);
        }

        /// <summary>
        /// triggered when the form is shown
        /// </summary>
        private void ModuleFSOPOLaser_Shown(Object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Sets the enabled state of all controls of the panel. Excludes picture boxes.
        /// </summary>
        /// <param name="Value"></param>
        private void SetPanelEnabledState(bool Value)
        {
            // Walks only the form's direct children; controls nested inside the frame labels are
            // reached only through their parent's Enabled state.
            foreach (Control C in Controls)
            {
                if (!(C is PictureBox))
                {
                    C.Enabled = Value;
                }
            }
        }

		#region TrackBar specific functions

        /// <summary>
        /// set TrackBar  wavelenght value
        /// </summary>
		private void SetTrackBackWavelength(double val)
		{
			// Truncates to whole nanometres before scaling to the bar's tenths units, e.g. 1100.7
			// becomes 1100 and then 11000.
			ralvonoTrackBarWavelength.Value = ((int)val) * 10;
		}
        /// <summary>
        /// get TrackBar  wavelenght value
        /// </summary>
		private int GetTrackBackWavelength()
		{
			// Converts the bar's tenths back to nanometres and truncates, e.g. 11007 gives 1100.7
			// and then 1100.
			double value = ralvonoTrackBarWavelength.Value * 0.1;
            return ((int)value);
		}
		#endregion

        #region ralvonoBtnApplyWL_Click

        /// <summary>
        /// set  TrackBar  .locationChange the ui locationchanges will be apply to laser and the laserpropertyChange
        /// will be executed automatically. Then updateUI.
        /// </summary>        
        private void ralvonoBtnApplyWL_Click(object sender, EventArgs e)
        {
            // The button is disabled first so the request counts as consumed; the ValueChanged
            // handlers enable it again on the next edit outside bypass mode.
            ralvonoBtnApplyWL.Enabled = false;
            SetTrackBackWavelength(dOPOWavelength);
            ralvonoNumericUpDownWaveLength.Value = (decimal)dOPOWavelength;
            // Writing the node is what asks the laser to tune; the Update call below then notifies
            // observers of the new value.
            SetLaserOPOWavelength(dOPOWavelength);
            SubjectManager.Update();
        }        
        #endregion

        /// <summary>
        /// Observer_UpdateEvent
        /// </summary>
        private void Observer_UpdateEvent(object sender, EventArgs e)
        {
            if (_Observer.HasEntryChanged(_Laser.Wavelength))
            {
                // Shows "-" when the raw wavelength lies outside WavelengthMin..WavelengthMax;
                // otherwise raw 11005 displays as "1100.5" and 11000 as "1100".
                ralvonoLabelOPOWaveValue.Text = IsOPOWavelengthValid() ? GetLaserOPOWavelength().ToString("#.#") : "-";
            }
            if (_Observer.HasEntryChanged(_Laser.PumpWavelength))
            {
                ralvonoLabelPumpWaveValue.Text = GetLaserPumpWavelength().ToString("#.#");
            }
            if (_Observer.HasEntryChanged(_Laser.TuningRangeLimitMin))
            {
                // A change to either limit re-applies both, so the two branches share one method.
                UpdateOPOWavlengthLimits();
            }
            if (_Observer.HasEntryChanged(_Laser.TuningRangeLimitMax))
            {
                UpdateOPOWavlengthLimits();
            }
            if (_Observer.HasEntryChanged(_Laser.OutputPower))
            {
                // With the "#.#" format a power of exactly 0 formats to an empty string.
                ralvonoLabelPowerCurrentValue.Text = _Laser.OutputPower.Value.ToString("#.#");
            }
            if (_Observer.HasEntryChanged(_Laser.ShutterState))
            {
                ralvonoButtonOPOCondition.Checked = _Laser.ShutterState.Value;
            }
            if (_Observer.HasEntryChanged(_Laser.PumpShutterState))
            {
                ralvonoButtonMPCondition.Checked = _Laser.PumpShutterState.Value;
            }
            if (_Observer.HasEntryChanged(_Laser.BypassMode))
            {
                ralvonoLabelBypassValue.Text = _Laser.BypassMode.Value ? "on" : "off";
            }
            if (_Observer.HasEntryChanged(_Laser.PowerState))
            {
                ralvonoLabelPowerStateValue.Text = _Laser.PowerState.Value ? "on" : "standby";
            }
            // Reads the change flag and discards it; the entry is registered but drives no control
            // here.
            _Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.LaserList.WaitingForGlobalCalibration);
			if( _Observer.HasEntryChanged( GUISubjectNode.Instance.MPLaserDlg ) )
			{
				// The link label is created in InitializeAddendumComponent, so it is null until
				// that method has run; when it exists, it is disabled while the MP dialog is open.
				if( ralvonoLinkLabel_MP != null )
					ralvonoLinkLabel_MP.Enabled = ! (System.Boolean) GUISubjectNode.Instance.MPLaserDlg.Get();
			}

            if (_Observer.HasEntryChanged(_Laser.TuningState))
            {
                // The raw integer state is cast to the enum, so values without a named member
                // still reach the switch.
                ELaserTuningStatus state = (ELaserTuningStatus)_Laser.TuningState.Value;
                switch (state)
                {
                    case (ELaserTuningStatus.TUN_STATE_OK):
                        ralvonoLabelTuningState.Text = "ok";
                        break;
                    case ELaserTuningStatus.TUN_STATE_TUNING:
                        ralvonoLabelTuningState.Text = "tuning";
                        break;
                    case ELaserTuningStatus.TUN_STATE_OPTIMIZING:
                        ralvonoLabelTuningState.Text = "optimizing";
                        break;
                    case ELaserTuningStatus.TUN_STATE_BYPASS:
                        ralvonoLabelTuningState.Text = "bypass";
                        break;
                    case ELaserTuningStatus.TUN_STATE_OUT_OF_RANGE:
                        ralvonoLabelTuningState.Text = "out of range";
                        break;
                    case ELaserTuningStatus.TUN_STATE_NOT_CONNECTED:
                        ralvonoLabelTuningState.Text = "not connected";
                        break;
                    case ELaserTuningStatus.TUN_STATE_ADJUSTING:
                        ralvonoLabelTuningState.Text = "adjusting";
                        break;
                    case ELaserTuningStatus.TUN_STATE_WAIT_FOR_PUMP:
                        ralvonoLabelTuningState.Text = "wait for pump";
                        break;
                    case ELaserTuningStatus.TUN_STATE_NO_PUMP:
                        ralvonoLabelTuningState.Text = "no pump";
                        break;
                    case ELaserTuningStatus.TUN_STATE_TUNING_OFF:
                        ralvonoLabelTuningState.Text = "tuning off";
                        break;
                    case ELaserTuningStatus.TUN_STATE_RECOVER:
                        ralvonoLabelTuningState.Text = "recover";
                        break;
                    default:
                        // Unmatched states show "step " plus the enum text, which for a value with
                        // no named member is its number, e.g. "step 42".
                        ralvonoLabelTuningState.Text = "step " + state.ToString();
                        break;
                }
            }
        }

        /// <summary>
        /// init Application specific properties for the OPO or the MP
        /// </summary>
        private void SetOPOMPConditions()
        {
            // Bypass is on only when MP is checked and OPO is not; all three other combinations
            // turn it off.
            if (ralvonoButtonMPCondition.Checked && !ralvonoButtonOPOCondition.Checked)
            {
                _Laser.BypassMode.Value = true;
            }
            else
            {
                _Laser.BypassMode.Value = false;
            }
            // Re-evaluated right away so the Tune button reflects the bypass value just written.
            UpdateWLTuningButton();
        }
        
        /// <summary>
        /// Update Tune Button
        /// </summary>
        private void UpdateWLTuningButton()
        {
            // Tuning is offered only outside bypass mode.
            ralvonoBtnApplyWL.Enabled = !_Laser.BypassMode.Value;
        }

        /// <summary>
        /// sets the working range limits of the wavelength track bar
        /// </summary>
        private void UpdateOPOWavlengthLimits()
        {
            // The limits become the track bar's working range, drawn inside its full
            // Minimum..Maximum span, and Refresh repaints it at once.
            ralvonoTrackBarWavelength.SetWorkingRangeBegin((int)_Laser.TuningRangeLimitMin.Get());
            ralvonoTrackBarWavelength.SetWorkingRangeEnd((int)_Laser.TuningRangeLimitMax.Get());
            ralvonoTrackBarWavelength.Refresh();
        }

        /// <summary>
        /// OPO Wavelenght changed events 
        /// </summary>
        private void ralvonoNumericUpDownWaveLength_ValueChanged(object sender, System.EventArgs e)
        {
            // Stores the pending wavelength in whole nanometres; nothing reaches the laser until
            // Tune is clicked.
            dOPOWavelength = (double)ralvonoNumericUpDownWaveLength.Value;
            SetTrackBackWavelength((double)ralvonoNumericUpDownWaveLength.Value);
            ralvonoBtnApplyWL.Enabled = !_Laser.BypassMode.Value;
            SubjectManager.Update();
        }

        #region SetLaserOPOWavelength
        private void SetLaserOPOWavelength(double val)
        {
            // Scales nanometres to the node's tenths and truncates, e.g. 1100.56 becomes 11005.
            _Laser.Wavelength.Value = (int)(val * 10);
        }

        private double GetLaserOPOWavelength()
        {
            // Dividing by 10.0 keeps the tenth, e.g. 11005 returns 1100.5.
            return (_Laser.Wavelength.Value) / 10.0;
        }

        private bool IsOPOWavelengthValid()
        {
            // Compares raw tenths values on both sides, with both bounds inclusive.
            if (_Laser.Wavelength.Value <= _Laser.WavelengthMax.Value &&
                _Laser.Wavelength.Value >= _Laser.WavelengthMin.Value)
                return true;
            return false;
        }
        #endregion

        #region ralvonoLaserPumpWavelengthLabel
        private double GetLaserPumpWavelength()
        {
            // The pump wavelength uses the same tenths encoding, e.g. 10400 returns 1040.0.
            return (_Laser.PumpWavelength.Value/10.0);
        }
        #endregion

        #region Condition Buttons
        
        /// <summary>
        /// Changes OPO Button State
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonOPOCondition_CheckedChanged(object sender, System.EventArgs e)
        {
            // The shutter is written before SetOPOMPConditions so that bypass is derived from the
            // current state of both controls.
            _Laser.ShutterState.Value = ralvonoButtonOPOCondition.Checked;
            SetOPOMPConditions();
            SubjectManager.Update();
        }

        /// <summary>
        /// Changes MP Button State
        /// </summary>
        private void ButtonMPCondition_CheckedChanged(object sender, System.EventArgs e)
        {
            // Mirrors the OPO handler for the pump shutter; the bypass rule then reads both check
            // states.
            _Laser.PumpShutterState.Value = ralvonoButtonMPCondition.Checked;
            SetOPOMPConditions();
            SubjectManager.Update();
        }

        #endregion

        /// <summary>
        ///  changes Trackbar Value and button enable state
        /// </summary>
        private void ralvonoTrackBarWavelength_ValueChanged(object sender, System.EventArgs e)
        {
            // The bar's tenths value is truncated to whole nanometres for both the numeric box and
            // the pending value.
            ralvonoNumericUpDownWaveLength.Value = GetTrackBackWavelength();
            dOPOWavelength = GetTrackBackWavelength();
            ralvonoBtnApplyWL.Enabled = !_Laser.BypassMode.Value;
            SubjectManager.Update();
        }

		#region InitializeAddendumComponent

		/// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeAddendumComponent()
        {   
            ResourceManager resources = new ResourceManager(typeof(ModuleFSOPOLaser)); 
            this.ralvonoLinkLabel_MP = new VelmeTro.GUI.LMSLinkLabel();

            this.ralvonoLinkLabel_MP.AutoSize = true;
            this.ralvonoLinkLabel_MP.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
            this.ralvonoLinkLabel_MP.BorderVisible = false;
            this.ralvonoLinkLabel_MP.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ralvonoLinkLabel_MP.Font = new System.Drawing.Font("UniversCond", 8F);
            // The link area covers characters 0 to 7, which is the whole eight-character text "MP
            // Laser".
            this.ralvonoLinkLabel_MP.LinkArea = new System.Windows.Forms.LinkArea(((int)(0)), ((int)(8)));
            this.ralvonoLinkLabel_MP.RALVONOContextMenu = null;
            this.ralvonoLinkLabel_MP.Location = new System.Drawing.Point(40, 534);
            this.ralvonoLinkLabel_MP.Name = "ralvonoLinkLabel_MP";
            this.ralvonoLinkLabel_MP.Size = new System.Drawing.Size(0, 16);
            this.ralvonoLinkLabel_MP.TabIndex = 12;
            this.ralvonoLinkLabel_MP.Text = "MP Laser";
            // The starting state follows the shared dialog flag, so the link is already disabled
            // if an MP dialog is open when this form is built.
            this.ralvonoLinkLabel_MP.Enabled = !(System.Boolean) GUISubjectNode.Instance.MPLaserDlg.Get();
            this.ralvonoLinkLabel_MP.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ralvonoLinkLabel_MP_LinkClicked);

            this.Controls.Add(this.ralvonoLinkLabel_MP);
            // Child index 0 puts the label at the front of the z-order, above the controls added
            // by the designer code.
            this.Controls.SetChildIndex(this.ralvonoLinkLabel_MP, 0);
        }

        /// <summary>
        /// triggered when the MP LaserDlg Link Text has been clicked
        /// </summary>
        private void ralvonoLinkLabel_MP_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
			// Subscribers are notified before the dialog opens.
			if( LinkLabelClicked != null )
				LinkLabelClicked( sender, e );

			// The dialog is modeless and top-most; nothing here keeps a reference to it after this
			// method returns.
			ModuleLaserMPdialog ralvonoDlgMP = new ModuleLaserMPdialog(50); 
			ralvonoDlgMP.TopMost = true;
			ralvonoDlgMP.Show();
			// Hooking Closing lets the shared flag be cleared when the user closes the dialog.
			ralvonoDlgMP.Closing += new CancelEventHandler( DlglaserMP_Closing );
			// Setting the flag, with the Update below, makes this form's observer disable the
			// link, so a second dialog cannot be opened from it while one is open.
			GUISubjectNode.Instance.MPLaserDlg.Set(true);
			SubjectManager.Update();
		}
		#endregion

		/// <summary>
        ///  DlgLaser MP close
        /// </summary>
		private void DlglaserMP_Closing( object sender, CancelEventArgs e )
		{
			// Clearing the flag re-enables the MP link through the observer once Update runs.
			GUISubjectNode.Instance.MPLaserDlg.Set(false);
			SubjectManager.Update();
		}

		private enum CalculationMethod
		{
			PumpStokes,
			StokesRaman
		}
		#region Variables

		/// <summary>
		/// Assigned in the constructor before any designer code runs; every handler reads and
		/// writes laser state through it.
		/// </summary>
		private ServerStateNode_Laser _Laser = null; // reference to the hardware server laser representation (get from ctor)

		#region RALVONO UI

		// Note: all UI variable name will start with ralvono  to remember they are part of RALVONO Style.
	
		private RALVONOFrameLabel ralvonoFrameLabelCurrLaser;
		private LMSButton ralvonoBtnApplyWL = new VelmeTro.GUI.LMSButton();
		private LMSCheckBox ralvonoCheckBoxExtSync;
		private LMSLabel ralvonoLabelTuningState;
		private LMSLabel ralvonoLabelPowerStateValue;
		private LMSLabel ralvonoLabelFilterSelection;

		private LMSLabel ralvonoLabelWaveLengthMax;
		private LMSLabel ralvonoLabelWaveLengthMin;
		/// <summary>
		/// Works in whole nanometres; InitializeComponent sets its Minimum and Maximum from the
		/// laser's tenths limits divided by ten.
		/// </summary>
		private LMSNumericUpDown ralvonoNumericUpDownWaveLength;
		/// <summary>
		/// Works in the laser's raw tenths units; its Minimum and Maximum are the raw WavelengthMin
		/// and WavelengthMax.
		/// </summary>
		private LaserWLTrackBar ralvonoTrackBarWavelength;  

		private RALVONOFrameLabel ralvonoFrameLabelAdjust;
		/// <summary>
		/// Checked state mirrors the laser's ShutterState; toggling it writes the shutter and
		/// recomputes bypass mode.
		/// </summary>
		private LMSStateInfoControl ralvonoButtonOPOCondition;
		/// <summary>
		/// Checked state mirrors PumpShutterState and feeds the same bypass rule as the OPO
		/// control.
		/// </summary>
		private LMSStateInfoControl ralvonoButtonMPCondition;
		private RALVONOFrameLabel ralvonoFrameLabelCurrValue;
		private LMSLabel ralvonoLabelPower;
		private LMSLabel ralvonoLabelOPOWave;
		private LMSLabel ralvonoLabelOPOWaveValue;
		private LMSLabel ralvonoLabelPumpWave;
		private LMSLabel ralvonoLabelPumpWaveValue;
		private LMSLabel ralvonoLabelPumpWaveUnit;
		private LMSLabel ralvonoLabelPowerState;
		private LMSLabel ralvonoLabelMode;

		private LMSLabel ralvonoLabelBypass;
		private LMSLabel ralvonoLabelBypassValue;
		private LMSLabel ralvonoLabelPowerCurrentValue;
		private LMSLabel ralvonoLabelPowerUnit;
		private LMSLabel ralvonoLabelOPOWaveUnit;
		/// <summary>
		/// Created in InitializeAddendumComponent rather than InitializeComponent, and its Enabled
		/// state is driven by the shared MP dialog flag.
		/// </summary>
		private LMSLinkLabel ralvonoLinkLabel_MP;
		#endregion
		#endregion
		/// <summary>
		/// raised when the LinkLabel has been clicked
		/// </summary>
		public event System.EventHandler LinkLabelClicked;
		#region InitializeComponent

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            int iTempValue = -1;
            bool bVisible = true;
			this.ralvonoFrameLabelCurrLaser = new VelmeTro.GUI.RALVONOFrameLabel();
			this.ralvonoLabelBypassValue = new VelmeTro.GUI.LMSLabel();
			this.ralvonoLabelBypass = new VelmeTro.GUI.LMSLabel();
			this.ralvonoLabelMode = new VelmeTro.GUI.LMSLabel();
			this.ralvonoLabelPowerState = new VelmeTro.GUI.LMSLabel();
			this.ralvonoLabelPowerStateValue = new VelmeTro.GUI.LMSLabel();
			this.ralvonoLabelFilterSelection = new VelmeTro.GUI.LMSLabel();
			this.ralvonoLabelTuningState = new VelmeTro.GUI.LMSLabel();
			this.ralvonoCheckBoxExtSync = new VelmeTro.GUI.LMSCheckBox();
			this.ralvonoLabelWaveLengthMax = new VelmeTro.GUI.LMSLabel();
			this.ralvonoLabelWaveLengthMin = new VelmeTro.GUI.LMSLabel();
			this.ralvonoNumericUpDownWaveLength = new VelmeTro.GUI.LMSNumericUpDown();
			this.ralvonoTrackBarWavelength = new LaserWLTrackBar();
			this.ralvonoBtnApplyWL = new VelmeTro.GUI.LMSButton();
			this.ralvonoFrameLabelAdjust = new VelmeTro.GUI.RALVONOFrameLabel();
			this.ralvonoButtonOPOCondition = new VelmeTro.GUI.LMSStateInfoControl();
			this.ralvonoButtonMPCondition = new VelmeTro.GUI.LMSStateInfoControl();
			this.ralvonoFrameLabelCurrValue = new VelmeTro.GUI.RALVONOFrameLabel();
			this.ralvonoLabelOPOWaveUnit = new VelmeTro.GUI.LMSLabel();
			this.ralvonoLabelOPOWave = new VelmeTro.GUI.LMSLabel();
			this.ralvonoLabelOPOWaveValue = new VelmeTro.GUI.LMSLabel();
			this.ralvonoLabelPowerUnit = new VelmeTro.GUI.LMSLabel();
			this.ralvonoLabelPowerCurrentValue = new VelmeTro.GUI.LMSLabel();
			this.ralvonoLabelPower = new VelmeTro.GUI.LMSLabel();
			this.ralvonoLabelPumpWave = new VelmeTro.GUI.LMSLabel();
			this.ralvonoLabelPumpWaveValue = new VelmeTro.GUI.LMSLabel();
			this.ralvonoLabelPumpWaveUnit = new VelmeTro.GUI.LMSLabel();
			this.ralvonoFrameLabelCurrLaser.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ralvonoTrackBarWavelength)).BeginInit();
			this.ralvonoFrameLabelAdjust.SuspendLayout();
			this.ralvonoFrameLabelCurrValue.SuspendLayout();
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
			// ralvonoFrameLabelCurrLaser
			// 
			this.ralvonoFrameLabelCurrLaser.Controls.Add(this.ralvonoLabelBypassValue);
			this.ralvonoFrameLabelCurrLaser.Controls.Add(this.ralvonoLabelBypass);
			this.ralvonoFrameLabelCurrLaser.Controls.Add(this.ralvonoLabelMode);
			this.ralvonoFrameLabelCurrLaser.Controls.Add(this.ralvonoLabelPowerState);
			this.ralvonoFrameLabelCurrLaser.Controls.Add(this.ralvonoLabelPowerStateValue);
			this.ralvonoFrameLabelCurrLaser.Controls.Add(this.ralvonoLabelFilterSelection);
			this.ralvonoFrameLabelCurrLaser.Controls.Add(this.ralvonoLabelTuningState);
			this.ralvonoFrameLabelCurrLaser.Controls.Add(this.ralvonoButtonOPOCondition);
			this.ralvonoFrameLabelCurrLaser.Controls.Add(this.ralvonoButtonMPCondition);
			this.ralvonoFrameLabelCurrLaser.RALVONOContextMenu = null;
			this.ralvonoFrameLabelCurrLaser.Location = new System.Drawing.Point(40, 323);
			this.ralvonoFrameLabelCurrLaser.Name = "ralvonoFrameLabelCurrLaser";
			this.ralvonoFrameLabelCurrLaser.Size = new System.Drawing.Size(440, 200);
			this.ralvonoFrameLabelCurrLaser.TabIndex = 0;
			this.ralvonoFrameLabelCurrLaser.Text = "Status";
			// 
			// ralvonoButtonOPOCondition
			// 
			this.ralvonoButtonOPOCondition.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.ralvonoButtonOPOCondition.FixSize = VelmeTro.GUI.StateInfoSize.Big;
			this.ralvonoButtonOPOCondition.ForeColor = System.Drawing.Color.White;
			this.ralvonoButtonOPOCondition.RALVONOContextMenu = null;
			this.ralvonoButtonOPOCondition.Location = new System.Drawing.Point(290, 44);
			this.ralvonoButtonOPOCondition.Name = "ralvonoButtonOPOCondition";
			this.ralvonoButtonOPOCondition.Size = new System.Drawing.Size(110, 30);
			this.ralvonoButtonOPOCondition.TabIndex = 10;
			this.ralvonoButtonOPOCondition.Text = "OPO";
			this.ralvonoButtonOPOCondition.Checked = _Laser.ShutterState.Value;
			this.ralvonoButtonOPOCondition.CheckedChanged += new System.EventHandler(this.ButtonOPOCondition_CheckedChanged);
			// 
			// ralvonoButtonMPCondition
			// 
			this.ralvonoButtonMPCondition.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.ralvonoButtonMPCondition.FixSize = VelmeTro.GUI.StateInfoSize.Big;
			this.ralvonoButtonMPCondition.ForeColor = System.Drawing.Color.White;
			this.ralvonoButtonMPCondition.RALVONOContextMenu = null;
			this.ralvonoButtonMPCondition.Location = new System.Drawing.Point(290, 84);
			this.ralvonoButtonMPCondition.Name = "ralvonoButtonMPCondition";
			this.ralvonoButtonMPCondition.Size = new System.Drawing.Size(110, 30);
			this.ralvonoButtonMPCondition.TabIndex = 10;
			this.ralvonoButtonMPCondition.Text = "MP";
			this.ralvonoButtonMPCondition.Checked = _Laser.PumpShutterState.Value;
			this.ralvonoButtonMPCondition.CheckedChanged += new System.EventHandler(this.ButtonMPCondition_CheckedChanged);
			// 
			// ralvonoLabelBypassValue
			// 
			this.ralvonoLabelBypassValue.RALVONOContextMenu = null;
			this.ralvonoLabelBypassValue.Location = new System.Drawing.Point(120, 124);
			this.ralvonoLabelBypassValue.Name = "ralvonoLabelBypassValue";
			this.ralvonoLabelBypassValue.Size = new System.Drawing.Size(148, 16);
			this.ralvonoLabelBypassValue.TabIndex = 17;
			this.ralvonoLabelBypassValue.Text = (_Laser.BypassMode.Value ? "on" : "off");
			this.ralvonoLabelBypassValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// ralvonoLabelBypass
			// 
			this.ralvonoLabelBypass.RALVONOContextMenu = null;
			this.ralvonoLabelBypass.Location = new System.Drawing.Point(32, 124);
			this.ralvonoLabelBypass.Name = "ralvonoLabelBypass";
			this.ralvonoLabelBypass.Size = new System.Drawing.Size(72, 16);
			this.ralvonoLabelBypass.TabIndex = 16;
			this.ralvonoLabelBypass.Text = "OPO Bypass:";
			// 
			// ralvonoLabelMode
			// 
			this.ralvonoLabelMode.RALVONOContextMenu = null;
			this.ralvonoLabelMode.Location = new System.Drawing.Point(32, 80);
			this.ralvonoLabelMode.Name = "ralvonoLabelMode";
			this.ralvonoLabelMode.Size = new System.Drawing.Size(72, 16);
			this.ralvonoLabelMode.TabIndex = 15;
			this.ralvonoLabelMode.Text = "Status:";
			// 
			// ralvonoLabelPowerState
			// 
			this.ralvonoLabelPowerState.RALVONOContextMenu = null;
			this.ralvonoLabelPowerState.Location = new System.Drawing.Point(32, 36);
			this.ralvonoLabelPowerState.Name = "ralvonoLabelPowerState";
			this.ralvonoLabelPowerState.Size = new System.Drawing.Size(72, 16);
			this.ralvonoLabelPowerState.TabIndex = 14;
			this.ralvonoLabelPowerState.Text = "Power:";
			// 
			// ralvonoLabelPowerStateValue
			// 
			this.ralvonoLabelPowerStateValue.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.ralvonoLabelPowerStateValue.RALVONOContextMenu = null;
			this.ralvonoLabelPowerStateValue.Location = new System.Drawing.Point(120, 36);
			this.ralvonoLabelPowerStateValue.Name = "ralvonoLabelPowerStateValue";
			this.ralvonoLabelPowerStateValue.Size = new System.Drawing.Size(148, 16);
			this.ralvonoLabelPowerStateValue.TabIndex = 11;
			this.ralvonoLabelPowerStateValue.Text = (_Laser.PowerState.Value ? "on" : "standby");
			this.ralvonoLabelPowerStateValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// ralvonoLabelFilterSelection
			// 
			this.ralvonoLabelFilterSelection.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.ralvonoLabelFilterSelection.RALVONOContextMenu = null;
			this.ralvonoLabelFilterSelection.Location = new System.Drawing.Point(120, 160);
			this.ralvonoLabelFilterSelection.Name = "ralvonoLabelFilterSelection";
			this.ralvonoLabelFilterSelection.Size = new System.Drawing.Size(200, 16);
			this.ralvonoLabelFilterSelection.TabIndex = 11;
			this.ralvonoLabelFilterSelection.ForeColor = LMSColor.Red;
			this.ralvonoLabelFilterSelection.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// ralvonoLabelTuningState
			// 
			this.ralvonoLabelTuningState.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.ralvonoLabelTuningState.RALVONOContextMenu = null;
			this.ralvonoLabelTuningState.Location = new System.Drawing.Point(120, 80);
			this.ralvonoLabelTuningState.Name = "ralvonoLabelTuningState";
			this.ralvonoLabelTuningState.Size = new System.Drawing.Size(148, 16);
			this.ralvonoLabelTuningState.TabIndex = 8;
			this.ralvonoLabelTuningState.Text = "ok";
			this.ralvonoLabelTuningState.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// ralvonoCheckBoxExtSync
			// 
			this.ralvonoCheckBoxExtSync.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.ralvonoCheckBoxExtSync.ForeColor = System.Drawing.Color.Black;
			this.ralvonoCheckBoxExtSync.RALVONOContextMenu = null;
			this.ralvonoCheckBoxExtSync.Location = new System.Drawing.Point(352, 288);
			this.ralvonoCheckBoxExtSync.Name = "ralvonoCheckBoxExtSync";
			this.ralvonoCheckBoxExtSync.Size = new System.Drawing.Size(112, 21);
			this.ralvonoCheckBoxExtSync.TabIndex = 2;
			this.ralvonoCheckBoxExtSync.Text = "External sync.";
			this.ralvonoCheckBoxExtSync.Visible = false;
			// 
			// ralvonoLabelWaveLengthMax
			// 
			this.ralvonoLabelWaveLengthMax.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.ralvonoLabelWaveLengthMax.RALVONOContextMenu = null;
			this.ralvonoLabelWaveLengthMax.Location = new System.Drawing.Point(288, 32);
			this.ralvonoLabelWaveLengthMax.Name = "ralvonoLabelWaveLengthMax";
			this.ralvonoLabelWaveLengthMax.Size = new System.Drawing.Size(48, 16);
			this.ralvonoLabelWaveLengthMax.TabIndex = 5;
			this.ralvonoLabelWaveLengthMax.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ralvonoLabelWaveLengthMax.Visible = bVisible;
            iTempValue = (int)(_Laser.WavelengthMax.Value / 10.0);
            this.ralvonoLabelWaveLengthMax.Text = iTempValue.ToString("#.#") + " nm";
			// 
			// ralvonoLabelWaveLengthMin
			// 
			this.ralvonoLabelWaveLengthMin.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.ralvonoLabelWaveLengthMin.RALVONOContextMenu = null;
			this.ralvonoLabelWaveLengthMin.Location = new System.Drawing.Point(32, 32);
			this.ralvonoLabelWaveLengthMin.Name = "ralvonoLabelWaveLengthMin";
			this.ralvonoLabelWaveLengthMin.Size = new System.Drawing.Size(48, 16);
			this.ralvonoLabelWaveLengthMin.TabIndex = 4;
			this.ralvonoLabelWaveLengthMin.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            iTempValue = (int)(_Laser.WavelengthMin.Value / 10.0);
            this.ralvonoLabelWaveLengthMin.Text = iTempValue.ToString("#.#") + " nm";
			// 
			// ralvonoNumericUpDownWaveLength
			// 
			this.ralvonoNumericUpDownWaveLength.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.ralvonoNumericUpDownWaveLength.DecimalPlaces = 0;
			this.ralvonoNumericUpDownWaveLength.Hexadecimal = false;
			this.ralvonoNumericUpDownWaveLength.Increment = new System.Decimal(new int[] {
																						 1,
																						 0,
																						 0,
																						 0});
			this.ralvonoNumericUpDownWaveLength.InterceptArrowKeys = false;
			this.ralvonoNumericUpDownWaveLength.RALVONOContextMenu = null;
			this.ralvonoNumericUpDownWaveLength.Location = new System.Drawing.Point(328, 64);
			this.ralvonoNumericUpDownWaveLength.Maximum = (int)(_Laser.WavelengthMax.Value / 10.0);
			this.ralvonoNumericUpDownWaveLength.Minimum = (int)(_Laser.WavelengthMin.Value / 10.0);
			this.ralvonoNumericUpDownWaveLength.Name = "ralvonoNumericUpDownWaveLength";
			this.ralvonoNumericUpDownWaveLength.ReadOnly = false;
			this.ralvonoNumericUpDownWaveLength.Size = new System.Drawing.Size(80, 23);
			this.ralvonoNumericUpDownWaveLength.TabIndex = 2;
			this.ralvonoNumericUpDownWaveLength.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.ralvonoNumericUpDownWaveLength.ThousandsSeparator = false;
            if (IsOPOWavelengthValid())
            {
                this.ralvonoNumericUpDownWaveLength.ValueWithoutEvent = (int)GetLaserOPOWavelength();
            }
            else
            {
                this.ralvonoNumericUpDownWaveLength.ValueWithoutEvent = 1100;
            }
			this.ralvonoNumericUpDownWaveLength.ValueChanged += new System.EventHandler(this.ralvonoNumericUpDownWaveLength_ValueChanged);
			// 
			// ralvonoTrackBarWavelength
			// 
			this.ralvonoTrackBarWavelength.AutoSize = false;
			this.ralvonoTrackBarWavelength.FillColor = System.Drawing.Color.Empty;
			this.ralvonoTrackBarWavelength.GradientFillColor_1 = System.Drawing.Color.Empty;
			this.ralvonoTrackBarWavelength.GradientFillColor_2 = System.Drawing.Color.Empty;
			this.ralvonoTrackBarWavelength.IsSizeable = false;
			this.ralvonoTrackBarWavelength.RALVONOContextMenu = null;
			this.ralvonoTrackBarWavelength.Location = new System.Drawing.Point(32, 64);
			this.ralvonoTrackBarWavelength.Maximum = _Laser.WavelengthMax.Value;
			this.ralvonoTrackBarWavelength.Minimum = _Laser.WavelengthMin.Value;
			this.ralvonoTrackBarWavelength.Name = "ralvonoTrackBarWavelength";
			this.ralvonoTrackBarWavelength.RangeHeight = 6;
			this.ralvonoTrackBarWavelength.Size = new System.Drawing.Size(288, 24);
			this.ralvonoTrackBarWavelength.TabIndex = 8;
			this.ralvonoTrackBarWavelength.Tag = 0;
			this.ralvonoTrackBarWavelength.TickFrequency = 50;
			this.ralvonoTrackBarWavelength.TrackerPos = 10;
			this.ralvonoTrackBarWavelength.ValueWithoutEvent = 0;
			this.ralvonoTrackBarWavelength.ValueChanged += new System.EventHandler(this.ralvonoTrackBarWavelength_ValueChanged);
            if (IsOPOWavelengthValid())
            {
                this.ralvonoTrackBarWavelength.Value = _Laser.Wavelength.Value;
            }
            else
            {
                this.ralvonoTrackBarWavelength.Value = 11000;
            }
            this.UpdateOPOWavlengthLimits();
			// 
			// ralvonoBtnApplyWL
			// 
			this.ralvonoBtnApplyWL.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.ralvonoBtnApplyWL.ForeColor = System.Drawing.Color.White;
			this.ralvonoBtnApplyWL.RALVONOContextMenu = null;
			this.ralvonoBtnApplyWL.Location = new System.Drawing.Point(315, 98);
			this.ralvonoBtnApplyWL.Name = "ralvonoBtnApplyWL";
			this.ralvonoBtnApplyWL.Size = new System.Drawing.Size(90, 35);
			this.ralvonoBtnApplyWL.TabIndex = 10;
			this.ralvonoBtnApplyWL.Text = "Tune";
			this.ralvonoBtnApplyWL.Click += new System.EventHandler(this.ralvonoBtnApplyWL_Click);
			// 
			// ralvonoFrameLabelAdjust
			// 
			this.ralvonoFrameLabelAdjust.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.ralvonoFrameLabelAdjust.Controls.Add(this.ralvonoLabelWaveLengthMax);
			this.ralvonoFrameLabelAdjust.Controls.Add(this.ralvonoLabelWaveLengthMin);
			this.ralvonoFrameLabelAdjust.Controls.Add(this.ralvonoNumericUpDownWaveLength);
			this.ralvonoFrameLabelAdjust.Controls.Add(this.ralvonoTrackBarWavelength);
			this.ralvonoFrameLabelAdjust.Controls.Add(this.ralvonoBtnApplyWL);
			this.ralvonoFrameLabelAdjust.RALVONOContextMenu = null;
			this.ralvonoFrameLabelAdjust.Location = new System.Drawing.Point(40, 158);
			this.ralvonoFrameLabelAdjust.Name = "ralvonoFrameLabelAdjust";
			this.ralvonoFrameLabelAdjust.Size = new System.Drawing.Size(440, 142);
			this.ralvonoFrameLabelAdjust.TabIndex = 1;
			this.ralvonoFrameLabelAdjust.Text = "Adjust laser";
			// 
			// ralvonoFrameLabelCurrValue
			// 
			this.ralvonoFrameLabelCurrValue.Controls.Add(this.ralvonoLabelOPOWaveUnit);
			this.ralvonoFrameLabelCurrValue.Controls.Add(this.ralvonoLabelOPOWaveValue);
			this.ralvonoFrameLabelCurrValue.Controls.Add(this.ralvonoLabelPowerUnit);
			this.ralvonoFrameLabelCurrValue.Controls.Add(this.ralvonoLabelPowerCurrentValue);
			this.ralvonoFrameLabelCurrValue.Controls.Add(this.ralvonoLabelPower);
			this.ralvonoFrameLabelCurrValue.Controls.Add(this.ralvonoLabelOPOWave);
			this.ralvonoFrameLabelCurrValue.Controls.Add(this.ralvonoLabelPumpWave);
			this.ralvonoFrameLabelCurrValue.Controls.Add(this.ralvonoLabelPumpWaveUnit);
			this.ralvonoFrameLabelCurrValue.Controls.Add(this.ralvonoLabelPumpWaveValue);
			this.ralvonoFrameLabelCurrValue.RALVONOContextMenu = null;
			this.ralvonoFrameLabelCurrValue.Location = new System.Drawing.Point(40, 52);
			this.ralvonoFrameLabelCurrValue.Name = "ralvonoFrameLabelCurrValue";
			this.ralvonoFrameLabelCurrValue.Size = new System.Drawing.Size(440, 96);
			this.ralvonoFrameLabelCurrValue.TabIndex = 11;
			this.ralvonoFrameLabelCurrValue.Text = "Current laser value";
			// 
			// ralvonoLabelOPOWave
			// 
			this.ralvonoLabelOPOWave.RALVONOContextMenu = null;
			this.ralvonoLabelOPOWave.Location = new System.Drawing.Point(166, 24);
			this.ralvonoLabelOPOWave.Name = "ralvonoLabelOPOWave";
			this.ralvonoLabelOPOWave.Size = new System.Drawing.Size(108, 16);
			this.ralvonoLabelOPOWave.TabIndex = 0;
			this.ralvonoLabelOPOWave.Text = "OPO Wavelength (nm)";
			this.ralvonoLabelOPOWave.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// ralvonoLabelOPOWaveUnit
			// 
			this.ralvonoLabelOPOWaveUnit.RALVONOContextMenu = null;
			this.ralvonoLabelOPOWaveUnit.Location = new System.Drawing.Point(184, 56);
			this.ralvonoLabelOPOWaveUnit.Name = "ralvonoLabelOPOWaveUnit";
			this.ralvonoLabelOPOWaveUnit.Size = new System.Drawing.Size(32, 16);
			this.ralvonoLabelOPOWaveUnit.TabIndex = 16;
			this.ralvonoLabelOPOWaveUnit.Text = "nm";
			this.ralvonoLabelOPOWaveUnit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.ralvonoLabelOPOWaveUnit.Visible = false;
			// 
			// ralvonoLabelOPOWaveValue
			// 
			this.ralvonoLabelOPOWaveValue.RALVONOContextMenu = null;
			this.ralvonoLabelOPOWaveValue.Location = new System.Drawing.Point(166, 56);
			this.ralvonoLabelOPOWaveValue.Name = "ralvonoLabelOPOWaveValue";
			this.ralvonoLabelOPOWaveValue.Size = new System.Drawing.Size(88, 16);
			this.ralvonoLabelOPOWaveValue.TabIndex = 17;
            if (IsOPOWavelengthValid())
            {
                this.ralvonoLabelOPOWaveValue.Text = GetLaserOPOWavelength().ToString("#.#");
            }
            else
            {
                this.ralvonoLabelOPOWaveValue.Text = "-";
            }
			this.ralvonoLabelOPOWaveValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// ralvonoLabelPumpWave
			// 
			this.ralvonoLabelPumpWave.RALVONOContextMenu = null;
			this.ralvonoLabelPumpWave.Location = new System.Drawing.Point(58, 24);
			this.ralvonoLabelPumpWave.Name = "ralvonoLabelPumpWave";
			this.ralvonoLabelPumpWave.Size = new System.Drawing.Size(108, 16);
			this.ralvonoLabelPumpWave.TabIndex = 0;
			this.ralvonoLabelPumpWave.Text = "Pump Wavelength (nm)";
			this.ralvonoLabelPumpWave.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// ralvonoLabelPumpWaveUnit
			// 
			this.ralvonoLabelPumpWaveUnit.RALVONOContextMenu = null;
			this.ralvonoLabelPumpWaveUnit.Location = new System.Drawing.Point(184, 56);
			this.ralvonoLabelPumpWaveUnit.Name = "ralvonoLabelPumpWaveUnit";
			this.ralvonoLabelPumpWaveUnit.Size = new System.Drawing.Size(32, 16);
			this.ralvonoLabelPumpWaveUnit.TabIndex = 15;
			this.ralvonoLabelPumpWaveUnit.Text = "nm";
			this.ralvonoLabelPumpWaveUnit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.ralvonoLabelPumpWaveUnit.Visible = false;
			// 
			// ralvonoLabelPumpWaveValue
			// 
			this.ralvonoLabelPumpWaveValue.RALVONOContextMenu = null;
			this.ralvonoLabelPumpWaveValue.Location = new System.Drawing.Point(58, 56);
			this.ralvonoLabelPumpWaveValue.Name = "ralvonoLabelPumpWaveValue";
			this.ralvonoLabelPumpWaveValue.Size = new System.Drawing.Size(88, 16);
			this.ralvonoLabelPumpWaveValue.TabIndex = 14;
			this.ralvonoLabelPumpWaveValue.Text = GetLaserPumpWavelength().ToString("#.#");
			this.ralvonoLabelPumpWaveValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// ralvonoLabelPowerUnit
			// 
			this.ralvonoLabelPowerUnit.RALVONOContextMenu = null;
			this.ralvonoLabelPowerUnit.Location = new System.Drawing.Point(368, 56);
			this.ralvonoLabelPowerUnit.Name = "ralvonoLabelPowerUnit";
			this.ralvonoLabelPowerUnit.Size = new System.Drawing.Size(32, 16);
			this.ralvonoLabelPowerUnit.TabIndex = 13;
			this.ralvonoLabelPowerUnit.Text = "mW";
			this.ralvonoLabelPowerUnit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.ralvonoLabelPowerUnit.Visible = false;
			// 
			// ralvonoLabelPowerCurrentValue
			// 
			this.ralvonoLabelPowerCurrentValue.RALVONOContextMenu = null;
			this.ralvonoLabelPowerCurrentValue.Location = new System.Drawing.Point(294, 56);
			this.ralvonoLabelPowerCurrentValue.Name = "ralvonoLabelPowerCurrentValue";
			this.ralvonoLabelPowerCurrentValue.Size = new System.Drawing.Size(88, 16);
			this.ralvonoLabelPowerCurrentValue.TabIndex = 12;
			this.ralvonoLabelPowerCurrentValue.Text = _Laser.OutputPower.Value.ToString("#.#");
			this.ralvonoLabelPowerCurrentValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// ralvonoLabelPower
			// 
			this.ralvonoLabelPower.RALVONOContextMenu = null;
			this.ralvonoLabelPower.Location = new System.Drawing.Point(294, 24);
			this.ralvonoLabelPower.Name = "ralvonoLabelPower";
			this.ralvonoLabelPower.Size = new System.Drawing.Size(108, 16);
			this.ralvonoLabelPower.TabIndex = 11;
			this.ralvonoLabelPower.Text = "Output Power (mW)";
			this.ralvonoLabelPower.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// ModuleFSOPOLaser
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(528, 562);
			this.Controls.Add(this.ralvonoFrameLabelCurrValue);
			this.Controls.Add(this.ralvonoCheckBoxExtSync);
			this.Controls.Add(this.ralvonoFrameLabelAdjust);
			this.Controls.Add(this.ralvonoFrameLabelCurrLaser);
			this.MaximizeButton = false;
			this.MinimizeButton = false;
			this.Resizeable = false;
			this.Text = "OPO Laser Configuration";
			this.Controls.SetChildIndex(this.ralvonoFrameLabelCurrLaser, 0);
			this.Controls.SetChildIndex(this.ralvonoFrameLabelAdjust, 0);
			this.Controls.SetChildIndex(this.ralvonoCheckBoxExtSync, 0);
			this.Controls.SetChildIndex(this.ralvonoFrameLabelCurrValue, 0);
			this.Controls.SetChildIndex(this.MinimizeBtnBox, 0);
			this.Controls.SetChildIndex(this.MaximizeBtnBox, 0);
			this.Controls.SetChildIndex(this.CloseBtnBox, 0);
			this.ralvonoFrameLabelCurrLaser.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ralvonoTrackBarWavelength)).EndInit();
			this.ralvonoFrameLabelAdjust.ResumeLayout(false);
			this.ralvonoFrameLabelCurrValue.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
