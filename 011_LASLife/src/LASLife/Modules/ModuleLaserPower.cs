/*
 * Gives each laser that supports linear output power a row for setting its output power as a
 * percentage. When a row's slider changes, PowerChanged turns the percentage into device units
 * between the laser's min and max and writes it as the laser's target output power. An observer
 * watches the workflow bar and each listed laser's reported output power. OnUpdateObserver closes
 * the panel when the workflow bar changes to LAS. It also moves each row's actual-value marker to
 * the reported percentage and enables the row only while the laser's PowerState is true.
 */
using System;
using System.Collections.Generic;

using VelmeTro.Drawing;
using VelmeTro.GUI;
using SoftwarePatterns;
using GUISubject;
using CommonDataStructures;
using HWServerConnection;
using BRABETIX;
using LASLife.Configuration;
using System.Windows.Forms;

namespace LASLife.Modules
{
    public class ModuleLaserPower : LMSControlPanel
    {
        /// <summary>
        /// One row of controls for a single laser, added straight into the owner's control
        /// collection at height nTop. Each control's Left is chained to the previous control's
        /// Right, so the row lays itself out left to right.
        /// </summary>
        private class PowerControl
        {
            /// <summary>
            /// Raised after the slider value changes, whether from dragging, a submitted text or
            /// the Value setter. The sender is this row and the event args are null.
            /// </summary>
            public event EventHandler PowerChanged;

            private LMSLabel LaserLabel = new LMSLabel();
            private LMSLabel StandbyLabel = new LMSLabel();
            private LaserTrackBar PowerTrackBar = new LaserTrackBar();
            private LMSLabel MaxLabel = new LMSLabel();
            private RALVONOTextBox PowerTextBox = new RALVONOTextBox();
            private LMSLabel PercentLabel = new LMSLabel();

            public PowerControl(Control.ControlCollection Controls, string sLaserName, int nTop)
            {
                LaserLabel.Text = sLaserName;
                LaserLabel.Left = 5;
                // The labels sit 3 pixels lower than the slider and text box so they line up
                // visually with them.
                LaserLabel.Top = nTop + 3;
                LaserLabel.Width = 50;
                Controls.Add(LaserLabel);

                StandbyLabel.Text = "Standby";
                StandbyLabel.Left = LaserLabel.Right;
                StandbyLabel.Top = nTop + 3;
                StandbyLabel.Width = 40;
                Controls.Add(StandbyLabel);

                PowerTrackBar.Maximum = 100;
                PowerTrackBar.Minimum = 0;
                PowerTrackBar.TickFrequency = 10;
                PowerTrackBar.ValueChanged += new EventHandler(PowerTrackBar_ValueChanged);
                PowerTrackBar.Left = StandbyLabel.Right;
                PowerTrackBar.Top = nTop;
                PowerTrackBar.Width = 200;
                Controls.Add(PowerTrackBar);

                MaxLabel.Text = "Max";
                MaxLabel.Left = PowerTrackBar.Right;
                MaxLabel.Top = nTop + 3;
                MaxLabel.Width = 45;
                Controls.Add(MaxLabel);

                PowerTextBox.TextSubmitted += new EventHandler(PowerTextBox_TextSubmitted);
                PowerTextBox.Top = nTop;
                PowerTextBox.Left = MaxLabel.Right;
                PowerTextBox.Width = 30;
                Controls.Add(PowerTextBox);

                PercentLabel.Text = "%";
                PercentLabel.Left = PowerTextBox.Right;
                PercentLabel.Top = nTop + 3;
                PercentLabel.Width = 15;
                Controls.Add(PercentLabel);
            }

            public bool Enabled
            {
                set
                {
                    PowerTrackBar.Enabled = value;
                    PowerTextBox.Enabled = value;
                }
            }

            private void PowerTrackBar_ValueChanged(object sender, EventArgs e)
            {
                // Keeps the text box in step with the slider before the owner is notified.
                PowerTextBox.Text = PowerTrackBar.Value.ToString();

                if (PowerChanged != null) PowerChanged(this, null);
                

            }

            private void PowerTextBox_TextSubmitted(object sender, EventArgs e)
            {
                int nValue;

                // A parsed number is routed through the slider, whose ValueChanged handler then
                // raises PowerChanged. Text that is not an integer only shows a message and
                // changes nothing.
                if (Int32.TryParse(PowerTextBox.Text, out nValue))
                {
                    PowerTrackBar.Value = nValue;
                }
                else
                {
                    PowerTextBox.ShowValidationMessage("Invalid number", Application.ProductName);
                }
            }

            /// <summary>
            /// Sets the requested percentage on the slider and also marks it as the actual value,
            /// which the text box then shows.
            /// </summary>
            public int Value
            {
                set
                {
                    PowerTrackBar.Value = value;

                    PowerTextBox.SubmitTextOnLostFocus = false;

                    PowerTrackBar.ActualValue = value;

                    PowerTextBox.Text = PowerTrackBar.ActualValue.ToString();                    

                }
                get
                {
                    return PowerTrackBar.Value;
                }
            }


            /// <summary>
            /// Separate from Value: OnUpdateObserver writes the device-reported percentage here and
            /// never touches Value, so the requested slider position stays where the user left it.
            /// </summary>
            public int ActualValue
            {                
                set
                {
                    PowerTrackBar.ActualValue = value;
                }
                get
                {
                    return PowerTrackBar.ActualValue;
                }


            }

            public string LaserName
            {
                get
                {
                    return LaserLabel.Text;
                }
            }
        }

        /// <summary>
        /// Keyed by laser name, which is how PowerChanged and OnUpdateObserver find a laser's row.
        /// Add throws if two linear-power lasers share a name.
        /// </summary>
        private SortedList<string, ModuleLaserPower.PowerControl> PowerControls = new SortedList<string, PowerControl>();
        private IObserver m_Observer;

        public ModuleLaserPower()
            : base()
        {
            m_Observer = SubjectManager.CreateObserver("ModuleLaserPower");
            m_Observer.UpdateEvent += OnUpdateObserver;
            m_Observer.Register(GUISubjectNode.Instance.WorkflowBar);
            this.Text = "Laser Power";

            this.Width = 400;
            int PowerControlTop = 35;
            // Rows start at 35 and each one sits 35 pixels below the previous. Two such lasers
            // give rows at 35 and 70 and a panel height of 105.
            foreach (ServerStateNode_Laser Laser in ServerStateNode_Root.Instance.Confocal.LaserList)
            {
                if (Laser.CanDoLinearOutputPower.Value)
                {
                    m_Observer.Register(Laser.OutputPowerDev);

                    PowerControl Control = new PowerControl(this.Controls, Laser.LaserName.Value, PowerControlTop);

                    
                    // The initial value is set before PowerChanged is attached, so loading the
                    // stored target never writes it back to the device.
                    Control.Value = PercentalPowerTarget(Laser);
                    Control.PowerChanged += new EventHandler(PowerChanged);
                    PowerControlTop += 35;
                    PowerControls.Add(Laser.LaserName.Value, Control);
                    // A row can be edited only while the laser's PowerState is true;
                    // OnUpdateObserver refreshes this later.
                    Control.Enabled = Laser.PowerState.Value;
                }
            }
            this.Height = PowerControlTop;
        }

        private void PowerChanged(Object sender, EventArgs e)
        {
            PowerControl Control = sender as PowerControl;

            // Every laser whose name matches the sending row gets the row's percentage, converted
            // to device units, as its new target.
            foreach (ServerStateNode_Laser Laser in ServerStateNode_Root.Instance.Confocal.LaserList)
            {
                if (Laser.LaserName.Value == Control.LaserName)
                {
                        Laser.TargetOutputPowerDev.Value = DevicePower(Laser, Control.Value);
                }
            }
            m_Observer.Update();
        }

        /// <summary>
        /// Maps 0–100 percent linearly onto the device range. With min 100, max 1100 and 37
        /// percent: 100 + round(0.37 × 1000) = 470.
        /// </summary>
        private int DevicePower(ServerStateNode_Laser Laser, int nPercentage)
        {
            return Laser.OutputPowerDevMin.Value +
            (int)Math.Round((nPercentage / 100f) * (Laser.OutputPowerDevMax.Value - Laser.OutputPowerDevMin.Value));

        }

        /// <summary>
        /// The inverse of DevicePower, applied to the reported power. With min 100, max 1100 and a
        /// reported 470: (370 / 1000) × 100 = 37.
        /// </summary>
        private int PercentalPower(ServerStateNode_Laser Laser)
        {
            return (int)Math.Round((float)(Laser.OutputPowerDev.Value - Laser.OutputPowerDevMin.Value) /
                (float)(Laser.OutputPowerDevMax.Value - Laser.OutputPowerDevMin.Value) * 100);
        }

        /// <summary>
        /// Same mapping as PercentalPower but reads the target value; used only to set each row's
        /// starting position.
        /// </summary>
        private int PercentalPowerTarget(ServerStateNode_Laser Laser)
        {
            return (int)Math.Round((float)(Laser.TargetOutputPowerDev.Value - Laser.OutputPowerDevMin.Value) /
                (float)(Laser.OutputPowerDevMax.Value - Laser.OutputPowerDevMin.Value) * 100);
        }

        private void OnUpdateObserver(Object sender, EventArgs e)
        {
            // Closes the panel only when the workflow bar has just changed and its new value is
            // LAS.
            if (m_Observer.HasEntryChanged(GUISubjectNode.Instance.WorkflowBar) &&
                (EWorkflowBar)GUISubjectNode.Instance.WorkflowBar.Get() == EWorkflowBar.LAS)
            {
                SendCloseEvent();
            }

            // Only a change in a laser's reported power updates its row. Rows are looked up by
            // name, so each linear-power laser must already have had a row created in the
            // constructor.
            foreach (ServerStateNode_Laser Laser in ServerStateNode_Root.Instance.Confocal.LaserList)
            {
                if (Laser.CanDoLinearOutputPower.Value)
                {
                    if (m_Observer.HasEntryChanged(Laser.OutputPowerDev))
                    {
                        PowerControls[Laser.LaserName.Value].ActualValue = PercentalPower(Laser);                        
                        PowerControls[Laser.LaserName.Value].Enabled = Laser.PowerState.Value;
                    }
                }
            }
        }
    }
}
