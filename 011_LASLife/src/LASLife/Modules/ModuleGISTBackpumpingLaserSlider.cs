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
    /// GISTBackpumpingLaserSlider
    /// </summary>
    class ModuleGISTBackpumpingLaserSlider : ModuleAOTFSlider
    {
 
        /// <summary>
        /// Currently active GISTBackpumpingLaserLine Valuenode
        /// </summary>
        protected ServerStateNode_CameraChannel m_GISTBackpumpingLaserLineValueNode = null;
			

        /// <summary>
        /// Constructor
        /// </summary>
        public ModuleGISTBackpumpingLaserSlider()
            : base()
        {
            // Controls are created before the observer so that an update triggered by the observer
            // finds the slider and labels in place.
            CreateControls();

            // Create Observer
            m_Observer = SubjectManager.CreateObserver("GISTBackpumpingLaserSliderObserver");

            // Subscribe to UpdateEvent
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnObserverUpdate);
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
			if (m_GISTBackpumpingLaserLineValueNode!=null)
			{
				// Only intensity is watched here; there is no wavelength node for this laser, so
				// the color is never updated from the hardware.
				if(m_Observer.HasEntryChanged(m_GISTBackpumpingLaserLineValueNode.GISTBackpumpingIntensity))
				{
					UpdateValues();							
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
			if (m_GISTBackpumpingLaserLineValueNode!=null)
			{
				m_GISTBackpumpingLaserLineValueNode.GISTBackpumpingIntensity.Set((double)m_SliderAOTF.Value);
				// Notify Observer
				m_Observer.Update();
				SetIntensityText();
				// Notify other Modules that value has Changed
				SendValueChangedEvent();
			}
		}
		
		/// <summary>
        /// Register Observer to this GISTBackpumpingLaserLineValueNode
        /// </summary>
        /// <param name="GISTBackpumpingLaserLineValueNode"></param>
		public void RegisterObserver(ServerStateNode_CameraChannel GISTBackpumpingLaserLineValueNode)
        {
            if (m_GISTBackpumpingLaserLineValueNode != null)
            {
                // Drop the old node's subscription before taking the new one, otherwise changes on
                // the old channel would still refresh this slider.
                m_Observer.UnRegister(m_GISTBackpumpingLaserLineValueNode);
            }
			
            m_GISTBackpumpingLaserLineValueNode = GISTBackpumpingLaserLineValueNode;
            m_Observer.Register(m_GISTBackpumpingLaserLineValueNode);
			// Pull the current intensity right away so the slider reflects the newly assigned
			// node.
			UpdateValues();
        }
				
        /// <summary>
        /// Update state of the slider-module (call this only to update the other controls)
        /// </summary>
        private void UpdateValues()
        {
            // Position has changed --> update value
			double dval = 0; 
			dval = m_GISTBackpumpingLaserLineValueNode.GISTBackpumpingIntensity.Get();

            // values in 0 < dval < 1 should be represented as 1% at least 
            m_SliderAOTF.ValueWithoutEvent = (dval > 0 && dval < 1) ? 1 : Convert.ToInt32(dval);

            // Position has changed --> update value
            SetIntensityText();
		}



		/// <summary>
		/// Set text of label according to value of slider
		/// </summary>
		protected override void SetIntensityText()
		{
			if (m_GISTBackpumpingLaserLineValueNode == null) return;			
			double dval = 0;

			dval = m_GISTBackpumpingLaserLineValueNode.GISTBackpumpingIntensity.Get();
			// Example: 0.123 shows as "0.12 %", 5.68 as "5.7 %", 12.4 as "12 %".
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

			// Assumes RegisterObserver has already been called; there is no null guard in this
			// handler.
			dval = m_GISTBackpumpingLaserLineValueNode.GISTBackpumpingIntensity.Get();
			dval = Math.Round(dval,2);
				
			fn.Value = dval.ToString();
			fn.Unit = " %";
							
			fn.Text = "Intensity of BackpumpingLaser: ";
			// place it above the label
			fn.Location = new Point(ScreenPos.X-(fn.Size.Width/2),ScreenPos.Y-fn.Size.Height);

			if (fn.ShowDialog() == DialogResult.OK)
			{
				double val = 0;
				try
				{
					// Invalid text or a culture mismatch throws here and is reported to the user
					// by the catch block.
					val = Convert.ToDouble(fn.Value);	
					// clip value
					val = Math.Min(m_SliderAOTF.Maximum,val);
					// Clamp to the slider limits before writing, so the hardware node never
					// receives a value the slider cannot show.
					val = Math.Max(m_SliderAOTF.Minimum,val);									
					// Activate Value
					m_SliderAOTF.ValueWithoutEvent = (Convert.ToInt32(val));
					// The node keeps the fractional value, while the slider holds its integer
					// rounding, set without raising OnValueChanged.
					m_GISTBackpumpingLaserLineValueNode.GISTBackpumpingIntensity.Set(val);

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
    }
}
