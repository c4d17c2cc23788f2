/*
 * Provides a panel where the user enters an FCS measurement duration as a number plus a unit, and
 * publishes that duration in milliseconds to a shared subject entry. The constructor must first
 * create the observer and then call InitModule, CreateControls and InitControls in that order,
 * because InitControls fills controls that CreateControls builds. Each change to the number or the
 * unit goes through ConvertDuration, which scales the value, writes the entry and updates the
 * observer. In return, the observer resets the controls when the bleach frame count changes. It
 * also locks or unlocks them when the FCS running flag changes during the measurement step.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.GUI;
using System.ComponentModel;
using HWServerConnection;
using SoftwarePatterns;
using LASLife;
using LASLife.Forms;
using GUISubject.SubjectNodes;
using BRABETIX;


namespace LASLife.FCSWizard
{
	public class ModuleFCSMeasurementDuration : VelmeTro.GUI.LMSControlPanel
	{
		/// <summary>
		/// Watches the bleach frame count, the FCS running flag and the duration entry, and routes
		/// every change to OnUpdateObserver.
		/// </summary>
		private IObserver m_Observer;
		private LMSLabel m_LabelDuration;
		private LMSNumericUpDown m_NumericDuration;
		private LMSComboBox m_ComboBoxUnit;

		/// <summary>
		/// Last converted duration in milliseconds; it keeps its previous value when no unit is
		/// selected.
		/// </summary>
		private uint m_nDuration;


        /// <summary>
        /// Shared duration entry that ConvertDuration writes in milliseconds.
        /// </summary>
        protected ITSubjectEntry<uint> m_DurationEntry;
        protected ISubject m_Subject;

		#region contrcutors and dispose

		public ModuleFCSMeasurementDuration()
		{
            m_DurationEntry = FCSRootSubjectNode.Instance.FCSUINode.DurationEntry;

            m_Observer = SoftwarePatterns.SubjectManager.CreateObserver("ModuleFCSMeasurementDuration");
            m_Observer.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler(this.OnUpdateObserver);

            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_AB.NumberOfBleachFrames);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.IsRunning);
            m_Observer.Register(this.m_DurationEntry);

			InitModule();
			CreateControls();
			InitControls();
        }
        

		#region dispose

		/// <summary>
		/// Disposes the observer so its registrations end before the base panel is torn down.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if( m_Observer != null )
			{
				m_Observer.Dispose();
			}

            base.Dispose(disposing);
        }
		#endregion
	
        #endregion

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);

			// Centers the three controls as a group, reserving 30 pixels for the gaps; with the
			// default widths 200 + 80 + 104 + 30 = 414 and a width of 500, the label starts at x =
			// 43.
			int nCenterX = (this.Width - (m_LabelDuration.Width + m_NumericDuration.Width + m_ComboBoxUnit.Width + 30))/2;

			m_LabelDuration.Location	= new Point(nCenterX, m_LabelDuration.Top);
			m_NumericDuration.Location	= new Point(m_LabelDuration.Right + 1, m_NumericDuration.Top);
			m_ComboBoxUnit.Location		= new Point(m_NumericDuration.Right + 15, m_ComboBoxUnit.Top);
		}


        #region event handler
        private void OnUpdateObserver(Object sender, System.EventArgs e)
        {
			// A new bleach frame count puts the controls back to 5 s.
			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_AB.NumberOfBleachFrames))
			{
				InitControls();
			}

            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.FCS.IsRunning))
            {
                // FCS acquisition is running.
                Boolean bIsRunning = ServerStateNode_Root.Instance.Acquire.FCS.IsRunning.Get();

                // Check for running acquisition only.
                EFCS_Step stepCurrent = (EFCS_Step)ServerStateNode_Root.Instance.Acquire.FCS.CurrentFCSStep.Get();
                // Lock and unlock only during the measurement step, so a run in another step
                // leaves the controls as they are.
                if (stepCurrent == EFCS_Step.eFCS_StepMeasurement)
                {
                    if (bIsRunning)
                    {
                        // Disable controls
                        m_NumericDuration.Enabled = false;
                        m_ComboBoxUnit.Enabled = false;
                    }
                    else
                    {
                        // Re-enable controls
                        m_NumericDuration.Enabled = true;
                        m_ComboBoxUnit.Enabled = true;
                    }
                }
            }
        }

        private void m_NumericDuration_ValueChanged(object sender, System.EventArgs e)
        {
            ConvertDuration();
        }

        private void m_NumericDuration_TextSubmitted(object sender, System.EventArgs e)
        {
            ConvertDuration();
        }

        #endregion

        #region internal
        /// <summary>
        /// Runs before the controls exist and only sets panel identity and the millisecond default.
        /// </summary>
        protected void InitModule()
		{
			// Set up module
			this.Name		= "ModuleFCSMeasurementDuration";
			this.Text		= "Settings";
			// Default value 1 Second
			m_nDuration		= 1000;
		}
		
		protected void CreateControls()
		{
			m_LabelDuration = new LMSLabel();
			m_LabelDuration.Name		= "m_LabelDuration";
			m_LabelDuration.Anchor		= AnchorStyles.Top|AnchorStyles.Left;
			m_LabelDuration.Location	= new Point(15, 30);
			m_LabelDuration.Size		= new Size(200, 25);
			m_LabelDuration.TextAlign	= ContentAlignment.MiddleLeft;
			m_LabelDuration.Text		= @"Duration of selected measurement point :";

			m_NumericDuration = new LMSNumericUpDown();
			m_NumericDuration.Name		= "m_NumericDuration";
			m_NumericDuration.DecimalPlaces		= 0;
			m_NumericDuration.Hexadecimal		= false;
			m_NumericDuration.Increment			= 1;
			m_NumericDuration.InterceptArrowKeys = false;
			m_NumericDuration.LMSContextMenu	= null;
			m_NumericDuration.Location			= new Point(m_LabelDuration.Right, 31);
            // Convert.ToInt32 overflows above int.MaxValue, so the maximum is kept at
            // int.MaxValue for ConvertDuration.
            m_NumericDuration.Maximum           = int.MaxValue;
			m_NumericDuration.Minimum			= 0;
			m_NumericDuration.Size				= new Size(80, 25);
			m_NumericDuration.ThousandsSeparator= false;
			m_NumericDuration.TextAlign			= HorizontalAlignment.Right;
			m_NumericDuration.TextSubmitted		+= new System.EventHandler(this.m_NumericDuration_TextSubmitted);
			m_NumericDuration.ValueChanged		+= new System.EventHandler(this.m_NumericDuration_ValueChanged);

			m_ComboBoxUnit = new LMSComboBox();
			m_ComboBoxUnit.Name				= "m_ComboBoxUnit";
			m_ComboBoxUnit.ReadOnly			= true;
			m_ComboBoxUnit.Location			= new Point(m_NumericDuration.Right + 10, 31);
			m_ComboBoxUnit.Size				= new Size(104, 25);
			m_ComboBoxUnit.SelectedIndexChanged += new System.EventHandler(this.m_ComboBoxUnit_SelectedIndexChanged);

			int nMargin = m_LabelDuration.Left + m_ComboBoxUnit.Right + 15;
		
			this.Size = new Size(nMargin, 25);

			// With the sizes above, the panel is 15 + 409 + 15 = 439 wide, so nCenterX = (439 -
			// 414) / 2 = 12, which places the numeric box at 213 and the combo box at 308.
			int nCenterX = (this.Width - (m_LabelDuration.Width + m_NumericDuration.Width + m_ComboBoxUnit.Width + 30))/2;

			m_LabelDuration.Location	= new Point(nCenterX, m_LabelDuration.Top);
			m_NumericDuration.Location	= new Point(m_LabelDuration.Right + 1, m_NumericDuration.Top);
			m_ComboBoxUnit.Location		= new Point(m_NumericDuration.Right + 15, m_ComboBoxUnit.Top);

			this.Controls.Add(m_LabelDuration);
			this.Controls.Add(m_NumericDuration);
			this.Controls.Add(m_ComboBoxUnit);
		}

		/// <summary>
		/// Both the bleach frame handler and the constructor call this, so it must tolerate
		/// repeated calls; clearing the items first avoids duplicate units.
		/// </summary>
		protected void InitControls()
		{
			m_NumericDuration.Value = 5;

			m_ComboBoxUnit.Items.Clear();
			m_ComboBoxUnit.Items.Add("ms");
			m_ComboBoxUnit.Items.Add("s");
			m_ComboBoxUnit.Items.Add("min");
			m_ComboBoxUnit.Items.Add("hour");

			// Selecting "s" together with the value 5 gives a 5 s default of 5000 ms through
			// ConvertDuration.
			m_ComboBoxUnit.SelectedIndex = 1;
        }


        #endregion

        /// <summary>
        /// Multiplies the whole-number value by the factor for the selected unit index: 0 = ms, 1 =
        /// s (x1000), 2 = min (x60000), 3 = hour (x3600000); for example 5 min becomes 300000 ms.
        /// </summary>
        protected void ConvertDuration()
        {
			// With no item selected, the index is -1 and matches no case, so the previous
			// m_nDuration is written again.
			switch(m_ComboBoxUnit.SelectedIndex)
			{
				case 0:
					m_nDuration = (uint)Convert.ToInt32(m_NumericDuration.Value);
					break;
				case 1:
					m_nDuration = (uint)(Convert.ToInt32(m_NumericDuration.Value) * 1000);
					break;
				case 2:
					m_nDuration = (uint)(Convert.ToInt32(m_NumericDuration.Value) * 1000 * 60);
					break;
				case 3:
					m_nDuration = (uint)(Convert.ToInt32(m_NumericDuration.Value) * 1000 * 60 * 60);
					break;
			}

            m_DurationEntry.Set(m_nDuration);
			// Notifies the observer after the entry is written so that registered listeners see
			// the new duration.
			m_Observer.Update();
		}

		private void m_ComboBoxUnit_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ConvertDuration();
		}
	}
}
