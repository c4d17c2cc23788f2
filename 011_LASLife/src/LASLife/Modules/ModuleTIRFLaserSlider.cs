using System;

using System.Windows.Forms;
using System.Drawing;

using VelmeTro.GUI;
using VelmeTro.Drawing;

 using HWServerConnection;
 using GUISubject;
 using SoftwarePatterns;
 using LASLife.Forms;


namespace LASLife.Modules
{
    /// <summary>
    /// TIRFLaserSlider
    /// </summary>
    class ModuleTIRFLaserSlider : ModuleAOTFSlider
    {
 
        /// <summary>
        /// Currently active TIRFLaserLIne Valuenode
        /// </summary>
        protected ServerStateNode_CameraChannel m_TIRFLaserLineValueNode = null;
			

        /// <summary>
        /// Constructor
        /// </summary>
        public ModuleTIRFLaserSlider()
            : base()
        {
            // Controls must exist before the observer is created, because an observer update can
            // call UpdateValues, which writes to the slider and labels.
            CreateControls();
            
            // Create Observer
            m_Observer = SubjectManager.CreateObserver("TIRFLaserSliderObserver");
            // Subscribe to UpdateEvent
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnObserverUpdate);

            // No register cause active node is not set yet. RegisterObserver will do that then
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.TIRFAppConditionContrastMethod);
            // These condition nodes are registered for the whole lifetime of the module,
            // independent of which laser line node is active; only the line node is swapped by
            // RegisterObserver.
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.TIRFAppConditionObjective);
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.TIRFAppConditionFiltercube);
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.IsTIRFCalibrated);

		}

 

	    /// <summary>
        /// Dispose everything here.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Do unregister
            if (m_Observer != null) m_Observer.Dispose();
            base.Dispose(disposing);
        }

		/// <summary>
		/// This gets called if a registered GUIsubject entry has changed its state.
		/// In here you can check what subject entry has changed and act accordingly.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnObserverUpdate(object sender, EventArgs e)
		{
			if (m_TIRFLaserLineValueNode!=null)
			{
				// Both intensity and wavelength trigger a refresh, because the wavelength sets the
				// slider color and the wavelength label.
				if(m_Observer.HasEntryChanged(m_TIRFLaserLineValueNode.TIRFLaserIntensity) || m_Observer.HasEntryChanged(m_TIRFLaserLineValueNode.TIRFLaserWavelength))
				{
					UpdateValues();							
				}
				if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.IsTIRFCalibrated)
					|| m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.TIRFAppConditionContrastMethod)
					|| m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.TIRFAppConditionObjective)
					|| m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.TIRFAppConditionFiltercube))
				{
					SetEnableState();
				}
			}
		}		
	
				
		/// <summary>
        /// Reaction whenever value of AOTF slider changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void OnValueChanged(object sender, EventArgs e)
        {			
			if (m_TIRFLaserLineValueNode!=null)
			{
				// The slider is integer-valued, so a value set here is always a whole percent;
				// fractional values only come from the hardware or the input dialog.
				m_TIRFLaserLineValueNode.TIRFLaserIntensity.Set((double)m_SliderAOTF.Value);
				// Notify Observer
				m_Observer.Update();
				SetIntensityText();
				
				// Notify other Modules that value has Changed
				// DO NOT REMOVE. OURENTLY NEEDED FOR TIRF CALIBRATION RESPONSE
				SendValueChangedEvent();
			}
		}


		/// <summary>
        /// Register Observer to this TIRFLaserLineValueNode
        /// </summary>
        /// <param name="TIRFLaserLineValueNode"></param>
        public void RegisterObserver(ServerStateNode_CameraChannel TIRFLaserLineValueNode)
        {
            // Unregister the previous line node first so updates from an inactive channel no
            // longer reach this slider.
            if (m_TIRFLaserLineValueNode != null)
            {
                m_Observer.UnRegister(m_TIRFLaserLineValueNode);
            }
			
            m_TIRFLaserLineValueNode = TIRFLaserLineValueNode;
            m_Observer.Register(m_TIRFLaserLineValueNode);
			// Sync immediately so the slider shows the new node's state without waiting for a
			// change event.
			UpdateValues();
        }
				
		/// <summary>
		/// Set text of label according to value of slider
		/// </summary>
		protected override void SetIntensityText()
		{
			if (m_TIRFLaserLineValueNode == null) return;			
			double dval = 0;

			dval = m_TIRFLaserLineValueNode.TIRFLaserIntensity.Get();
			// Display precision grows as the value shrinks: 0.234 shows as "0.23 %", 3.47 as "3.5
			// %", 42.6 as "43 %".
			if (dval < 10)
			{
				if (dval < 0.5)					
					dval = Math.Round(dval,2);
				else
					dval = Math.Round(dval,1);
			}
			else
				dval = Math.Round(dval,0);

			m_LabelIntensity.Text = dval.ToString() + " %";
			m_LabelIntensity.Update();
			
		}

		/// <summary>
		/// Opens Dialog for ValueInput on pressing value (with 2 digits rounded, 
		/// so exact value that is output can be different)
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void m_LabelIntensity_Click(object sender, EventArgs e)
		{

			FormValueInput fn = new FormValueInput();
			double dval = 0;

			// No null check here, unlike SetIntensityText, so the label must not be clickable
			// before RegisterObserver has set a node.
			dval = m_TIRFLaserLineValueNode.TIRFLaserIntensity.Get();
			dval = Math.Round(dval,2);
				
			fn.Value = dval.ToString();
			fn.Unit = " %";
							
			fn.Text = "Intensity of Laser: " + m_LabelWavelength.Text;
			// place it above the label
			fn.Location = new Point(ScreenPos.X-(fn.Size.Width/2),ScreenPos.Y-fn.Size.Height);

			if (fn.ShowDialog() == DialogResult.OK)
			{
				double val = 0;
				try
				{
					val = Convert.ToDouble(fn.Value);	
					// clip value
					val = Math.Min(m_SliderAOTF.Maximum,val);
					// Clamping to the slider range keeps the node value and slider position
					// consistent; for example 150 with a 0 to 100 slider becomes 100.
					val = Math.Max(m_SliderAOTF.Minimum,val);									
					// Activate Value
					m_SliderAOTF.ValueWithoutEvent = (Convert.ToInt32(val));
					// The exact, unrounded input goes to the node while the slider shows only its
					// integer rounding, so typing 0.37 stores 0.37 but moves the slider to 0.
					m_TIRFLaserLineValueNode.TIRFLaserIntensity.Set(val);

					//Notify Observers
					SubjectManager.Update();

				}
				catch (Exception ex)
				{
					DebugSystem.Trace(ex.ToString());
					System.Console.WriteLine("Exception :" + ex.Message);			
					RALVONOMessageBox.Show("Sorry, this is not a valid number.");						
				}

			}
		}

        /// <summary>
        /// Update state of the slider-module (call this only to update the other controls)
        /// </summary>
        private void UpdateValues()
        {
            // Position has changed --> update value
			double dval = 0; 
			dval = m_TIRFLaserLineValueNode.TIRFLaserIntensity.Get();

            // values in 0 < dval < 1 should be represented as 1% at least 
            m_SliderAOTF.ValueWithoutEvent = (dval > 0 && dval < 1) ? 1 : Convert.ToInt32(dval);

            // Position has changed --> update value
            SetIntensityText();
            // Set color of slider according to activate laser line, background color itself is black
            LaserColor = Draw.GetColorFromWaveLength((int)m_TIRFLaserLineValueNode.TIRFLaserWavelength.Get());
			Wavelength = (int)m_TIRFLaserLineValueNode.TIRFLaserWavelength.Get();			 
		}

        private void SetEnableState()
        {
            if (m_TIRFLaserLineValueNode == null) return;
            bool bCalibrated = (bool)(HWServerConnection.ServerStateNode_Root.Instance.Camera.IsTIRFCalibrated.Get());
            bool bTIRFAppConditionContrastMethod = (bool)(HWServerConnection.ServerStateNode_Root.Instance.Camera.TIRFAppConditionContrastMethod.Get());
            bool bTIRFAppConditionObjective = (bool)(HWServerConnection.ServerStateNode_Root.Instance.Camera.TIRFAppConditionObjective.Get());
            bool bTIRFAppConditionFiltercube = (bool)(HWServerConnection.ServerStateNode_Root.Instance.Camera.TIRFAppConditionFiltercube.Get());

            // Any failed application condition counts as uncalibrated, so all three conditions
            // plus calibration are required to enable the controls.
            if (!bTIRFAppConditionContrastMethod || !bTIRFAppConditionObjective || !bTIRFAppConditionFiltercube)
                bCalibrated = false;

            m_SliderAOTF.Enabled = m_LabelWavelength.Enabled = m_LabelIntensity.Enabled = bCalibrated;
            m_SliderAOTF.ColorFiller = bCalibrated;
            m_SliderAOTF.UseGradientFillColoring = bCalibrated;

        }



    }
}
