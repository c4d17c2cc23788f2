/*
 * Shows a light mode (LED, Mixed or Lamp) as a row of three radio buttons, or a warning text when
 * the mode is UNDEFINED. CreateControls builds a warning label and a panel holding the buttons,
 * both at the same spot and both hidden. Setting Mode stores the value and calls
 * DisplayCurrentMode, which shows one of the two and checks the matching button. The buttons only
 * display a state: the checked one is the only one left enabled, so the user cannot choose a mode
 * here.
 */
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.GUI;
using CommonDataStructures;
using GUISubject;
using BRABETIX;

namespace LASLife.Modules
{
    public class ModuleLEDCodedSlider : RALVONOPanel
    {
        /// <summary>
        /// All three start unchecked and disabled; DisplayCurrentMode later enables just the
        /// checked one.
        /// </summary>
        protected LMSRadioButton m_ModeLEDRadioButton;
        protected LMSRadioButton m_ModeMixedRadioButton;
        protected LMSRadioButton m_ModeLampRadioButton;

        /// <summary>
        /// Holds the three buttons and covers the same 200x40 area at (0,0) as m_WarningLabel.
        /// DisplayCurrentMode shows one of the two and hides the other.
        /// </summary>
        protected Panel m_ModeBackgroundPanel;

        protected LMSLabel m_WarningLabel;

        /// <summary>
        /// Starts as UNDEFINED, but the constructor never calls DisplayCurrentMode. Label and panel
        /// therefore both stay hidden until Mode is first set.
        /// </summary>
        private EMicroscopeILLedLightMode m_Mode = EMicroscopeILLedLightMode.UNDEFINED;

        public ModuleLEDCodedSlider() : base()
        {
            CreateControls();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        public EMicroscopeILLedLightMode Mode
        {
            set
            {
                // Every set refreshes the controls, even when the value has not changed.
                m_Mode = value;

                DisplayCurrentMode();
            }

            get
            {
                return m_Mode;
            }
        }

        /// <summary>
        /// Display last device state
        /// </summary>
        private void DisplayCurrentMode()
        {
            // A value without a case here leaves every control as it was. For UNDEFINED the
            // buttons keep their last state and are only hidden along with their panel.
            switch (m_Mode)
            {
                case EMicroscopeILLedLightMode.UNDEFINED:
                    {
                        m_ModeBackgroundPanel.Visible = false;
                        
                        m_WarningLabel.Visible = true;

                        break;
                    }
                case EMicroscopeILLedLightMode.LED:
                    {
                        // Each mode case leaves exactly one button checked and enabled. For LED,
                        // the Lamp and Mixed buttons end up unchecked and greyed.
                        m_ModeLampRadioButton.Checked = false;
                        m_ModeLampRadioButton.Enabled = false;
                        
                        m_ModeLEDRadioButton.Checked = true;
                        m_ModeLEDRadioButton.Enabled = true;
                        
                        m_ModeMixedRadioButton.Checked = false;
                        m_ModeMixedRadioButton.Enabled = false;
                        
                        m_WarningLabel.Visible = false;
                        m_ModeBackgroundPanel.Visible = true;
                        
                        break;
                    }
                case EMicroscopeILLedLightMode.MIXED:
                    {
                        m_ModeLampRadioButton.Checked = false;
                        m_ModeLampRadioButton.Enabled = false;
                        
                        m_ModeLEDRadioButton.Checked = false;
                        m_ModeLEDRadioButton.Enabled = false;
                        
                        m_ModeMixedRadioButton.Checked = true;
                        m_ModeMixedRadioButton.Enabled = true;
                        
                        m_WarningLabel.Visible = false;
                        m_ModeBackgroundPanel.Visible = true;
                        
                        break;
                    }
                case EMicroscopeILLedLightMode.LAMP:
                    {
                        m_ModeLampRadioButton.Checked = true;
                        m_ModeLampRadioButton.Enabled = true;
                        
                        m_ModeLEDRadioButton.Checked = false;
                        m_ModeLEDRadioButton.Enabled = false;
                        
                        m_ModeMixedRadioButton.Checked = false;
                        m_ModeMixedRadioButton.Enabled = false;
                        
                        m_WarningLabel.Visible = false;
                        m_ModeBackgroundPanel.Visible = true;
                        
                        break;
                    }
            }
        }

        /// <summary>
        /// Called from the constructor, so an override runs before a derived class's constructor
        /// body.
        /// </summary>
        protected virtual void CreateControls()
        {

            m_ModeLEDRadioButton = new LMSRadioButton();
            m_ModeMixedRadioButton = new LMSRadioButton();
            m_ModeLampRadioButton = new LMSRadioButton();

            m_ModeBackgroundPanel = new Panel();

            m_WarningLabel = new LMSLabel();

            this.Size = new System.Drawing.Size(200, 40);

            m_WarningLabel.Size = new System.Drawing.Size(200, 40);
            m_WarningLabel.Location = new Point(0, 0);
            m_WarningLabel.Text = " !  No valid position  !";
            m_WarningLabel.TextAlign = ContentAlignment.MiddleCenter;
            m_WarningLabel.Visible = false;

            m_ModeBackgroundPanel = new Panel();
            m_ModeBackgroundPanel.Size = new System.Drawing.Size(200, 40);
            m_ModeBackgroundPanel.Location = new Point(0, 0);
            m_ModeBackgroundPanel.Visible = false;            

            // The buttons sit side by side at x = 5, 75 and 145, each 65 pixels wide and 10 pixels
            // below the top.
            m_ModeLEDRadioButton.Location = new System.Drawing.Point(5, 10);
            m_ModeLEDRadioButton.Size = new Size(65, 32);
            m_ModeLEDRadioButton.Text = "LED";
            m_ModeLEDRadioButton.Checked = false;
            m_ModeLEDRadioButton.Enabled = false;

            m_ModeMixedRadioButton.Location = new System.Drawing.Point(75, 10);
            m_ModeMixedRadioButton.Size = new Size(65, 32);
            m_ModeMixedRadioButton.Text = "Mixed";
            m_ModeMixedRadioButton.Checked = false;
            m_ModeMixedRadioButton.Enabled = false;

            m_ModeLampRadioButton.Location = new System.Drawing.Point(145, 10);
            m_ModeLampRadioButton.Size = new Size(65, 32);
            m_ModeLampRadioButton.Text = "Lamp";
            m_ModeLampRadioButton.Checked = false;
            m_ModeLampRadioButton.Enabled = false;

            m_ModeBackgroundPanel.Controls.Add(m_ModeLEDRadioButton);
            m_ModeBackgroundPanel.Controls.Add(m_ModeMixedRadioButton);
            m_ModeBackgroundPanel.Controls.Add(m_ModeLampRadioButton);

            // The label and the panel are siblings, not nested. Hiding the panel for UNDEFINED
            // therefore leaves the warning visible.
            this.Controls.Add(m_WarningLabel);
            this.Controls.Add(m_ModeBackgroundPanel);
        }
     
    }
}
