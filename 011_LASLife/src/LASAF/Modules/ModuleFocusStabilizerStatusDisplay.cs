/*
 * A Windows Forms control that shows two round status LEDs with captions "AFC" and "Pos." inside a
 * gray panel that fills the control. The constructor's type value picks the default edge offset,
 * whether the panel draws a caption line, and which layout RelocateLEDControls applies.
 * SetLEDColor sets both LED colors and builds a multi-line tooltip from them, which
 * SetStatusTooltip attaches to the panel, both LEDs and both labels. Resizing, changing the offset
 * or calling RefreshAll re-runs the layout so the LEDs follow the control's current size.
 */
using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.GUI;
//Reference to the Routing API
//Reference to the Global Container API
//Reference to the Progress Bar API
//Reference to the Device Driver API for TCS_Components (Detector/Scanner etc.)
//Reference to the Device Driver API for TCS_System Component (Lamps, Specials Detectors etc.)
//Reference to the Journaling API
//Reference to the Error Message API
using LASAF.Forms;


namespace LASAF.Modules
{
    public class ModuleFocusStabilizerStatusDisplay : UserControl
    {
        /// <summary>
        /// Setting the offset lays the LEDs out again at once; it is the margin from the control
        /// edges and the spacing between LED and label.
        /// </summary>
        public int LEDPixelOffsetX
        {
            get
            {
                return m_nLEDPixelOffset;
            }
            set
            {
                m_nLEDPixelOffset = value;
                RelocateLEDControls();
            }
        }

        public string CaptionText
        {
            get
            {
                return m_sCaptionText;
            }
            set
            {
                m_sCaptionText = value;
                if (ralvonoControlPanel1 != null)
                {
                    // Only type 2 shows the caption on the panel; other types keep the text in the
                    // field and just repaint.
                    if (m_nType == 2)
                        ralvonoControlPanel1.Text = value;
                }
                Invalidate();
            }
        }        

        private ToolTip m_StatusTooltip = new ToolTip();

        /// <summary>
        /// Stays 15 for any type other than 1 or 2, since the constructor only overrides it for
        /// those two.
        /// </summary>
        protected int m_nLEDPixelOffset = 15;
        protected int m_nType = 1;
        protected string m_sCaptionText = "";

        public ModuleFocusStabilizerStatusDisplay(int nType)
        {
            m_nType = nType;
            // The offset must be set before InitializeComponent, which uses it for the initial LED
            // positions.
            if (nType == 1)
            {
                m_nLEDPixelOffset = 15;
            }
            else if (nType == 2)
            {
                m_nLEDPixelOffset = 7;
            }
            // This call is required by the Windows.Forms Designer.
            InitializeComponent(nType);
            
        }

        public void RefreshAll()
        {
            RelocateLEDControls();  
        }

        public void SetStatusTooltip(string sStatusText)
        {
            // Null or empty text only deactivates the tooltip; the per-control texts set earlier
            // stay assigned until the next non-empty call.
            if (!string.IsNullOrEmpty(sStatusText))
            {
                m_StatusTooltip.SetToolTip(this.ralvonoControlPanel1, sStatusText);
                m_StatusTooltip.SetToolTip(this.LED1, sStatusText);
                m_StatusTooltip.SetToolTip(this.LED2, sStatusText);
                m_StatusTooltip.SetToolTip(this.LabelLED1, sStatusText);
                m_StatusTooltip.SetToolTip(this.LabelLED2, sStatusText);
                m_StatusTooltip.Active = true;
            }
            else
            {
                m_StatusTooltip.Active = false;
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            RelocateLEDControls();
        }

        protected void RelocateLEDControls()
        {
            // Skips layout if any of the four controls has not been created yet.
            if (LED1 != null && LED2 != null && LabelLED1 != null && LabelLED2 != null)
            {
                if (m_nType == 1)
                {
                    // Type 1 puts both LEDs 6 pixels from the top, mirrored from the left and
                    // right edges, with each label directly below its LED. With width 100, offset
                    // 15 and LED width 20, LED2 lands at x = 100 - 35 = 65.
                    LED1.Location = new System.Drawing.Point(this.m_nLEDPixelOffset, 6);
                    LED2.Location = new System.Drawing.Point(this.Width - (m_nLEDPixelOffset + LED2.Width), 6);
                    LabelLED1.Location = new System.Drawing.Point(LED1.Left, 6 + LED1.Height);
                    LabelLED2.Location = new System.Drawing.Point(LED2.Left, 6 + LED2.Height);
                }
                else
                {
                    // Type 2 centers the LEDs vertically in the area below the panel caption. With
                    // height 45, a caption height of 15 and LED height 20, nLedTop = 5 and
                    // nLabelTop = 20, which is used as the LED top as well.
                    int nLedTop = (this.Height - this.ralvonoControlPanel1.CaptionHeight - LED1.Height) / 2;
                    int nLabelTop = this.ralvonoControlPanel1.CaptionHeight + nLedTop;

                    LED1.Location = new System.Drawing.Point(this.m_nLEDPixelOffset + 2, nLabelTop);
                    LabelLED1.Location = new System.Drawing.Point(LED1.Right + 2, nLabelTop + 2);
                    // LabelLED2 must be placed before LED2, because LED2 is positioned leftward
                    // from the label's left edge. With width 100 and offset 7, the label sits at x
                    // = 63 and LED2 at 63 - 7 - 20 = 36.
                    LabelLED2.Location = new System.Drawing.Point(this.Width - m_nLEDPixelOffset - LabelLED2.Width, nLabelTop + 2);
                    LED2.Location = new System.Drawing.Point(LabelLED2.Left - m_nLEDPixelOffset - LED2.Width, nLabelTop);
                }
            }
        }

        internal void SetLEDColor(BRABETIX.EAFCLEDColor eLED1Color, BRABETIX.EAFCLEDColor eLED2Color)
        {
            LED1.ActiveColorStatus = eLED1Color;
            LED2.ActiveColorStatus = eLED2Color;

            string sAFCStatusText = "";
            string sHoldPositionStatusText = "";

            // An enum value without a case leaves its line empty in the tooltip.
            switch (eLED1Color)
            {
                case BRABETIX.EAFCLEDColor.LEDOff:
                    sAFCStatusText = "• Device deactivated";
                    break;
                case BRABETIX.EAFCLEDColor.LEDGreen:
                    sAFCStatusText = "• Device active, inside range";
                    break;
                case BRABETIX.EAFCLEDColor.LEDRed:
                    sAFCStatusText = "• Device active, ouside range";
                    break;
                case BRABETIX.EAFCLEDColor.LEDYellow:
                    sAFCStatusText = "• Device active, not autom. zone change";
                    break;
            }
            switch (eLED2Color)
            {
                case BRABETIX.EAFCLEDColor.LEDOff:
                    sHoldPositionStatusText = "• Hold position not set";
                    break;
                case BRABETIX.EAFCLEDColor.LEDGreen:
                    sHoldPositionStatusText = "• Hold position set, running";
                    break;
                case BRABETIX.EAFCLEDColor.LEDRed:
                    sHoldPositionStatusText = "• Hold position set, not running";
                    break;
                case BRABETIX.EAFCLEDColor.LEDYellow:
                    sHoldPositionStatusText = "• Device active, not autom. zone change";
                    break;
            }
            // The heading is always present, so this text is never empty and the tooltip is always
            // activated here. The blank second line is a single space, and the last line has no
            // trailing newline.
            StringBuilder sBDPStatusText = new StringBuilder();

            sBDPStatusText.AppendLine("Adaptive Focus Control Status");
            sBDPStatusText.AppendLine(" ");
            sBDPStatusText.AppendLine(sAFCStatusText);
            sBDPStatusText.Append(sHoldPositionStatusText);
            SetStatusTooltip(sBDPStatusText.ToString());


        }

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent(int nType)
        {
            this.ralvonoControlPanel1 = new LMSControlPanel();
            this.SuspendLayout();
            // 
            // 		ralvonoControlPanel1 m_LampPanel
            // 
            this.ralvonoControlPanel1 = new LMSControlPanel();
            this.ralvonoControlPanel1.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            if (nType == 1)
            {
                this.ralvonoControlPanel1.CaptionLine = false;
            }
            else
            {
                this.ralvonoControlPanel1.CaptionLine = true;
            }
            this.ralvonoControlPanel1.PanelStyle = VelmeTro.GUI.ControlPanelStyle.GrayPanel;
            this.ralvonoControlPanel1.Name = "m_LampPanel";
            this.ralvonoControlPanel1.PanelStyle = VelmeTro.GUI.ControlPanelStyle.GrayPanel;
            this.ralvonoControlPanel1.Text = "";
            this.ralvonoControlPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // 		LED1
            // 
            this.LED1 = new RoundColorStatusLEDControl();
            this.LED1.Size = new System.Drawing.Size(20, 20);
            this.LED1.Location = new System.Drawing.Point(this.m_nLEDPixelOffset, 6);
            this.LED1.ActiveColorStatus = BRABETIX.EAFCLEDColor.LEDOff;
            this.LED1.BackColor = System.Drawing.Color.Transparent;
            // 
            // 		LED2
            // 
            this.LED2 = new RoundColorStatusLEDControl();
            this.LED2.Size = new System.Drawing.Size(20, 20);
            this.LED2.Location = new System.Drawing.Point(this.ralvonoControlPanel1.Right - (this.m_nLEDPixelOffset + this.LED2.Width), 6);
            this.LED2.ActiveColorStatus = BRABETIX.EAFCLEDColor.LEDOff;
            this.LED2.BackColor = System.Drawing.Color.Transparent;
            // 
            // 		LabelLED1
            // 
            this.LabelLED1 = new LMSLabel();
            this.LabelLED1.Size = new System.Drawing.Size(40, 14);
            this.LabelLED1.Location = new System.Drawing.Point(this.LED1.Left, 6 + this.LED1.Height);
            this.LabelLED1.Font = new System.Drawing.Font("UniversCond", 9);
            this.LabelLED1.Text = "AFC";
            // 
            // 		LabelLED2
            // 
            this.LabelLED2 = new LMSLabel();
            this.LabelLED2.Size = new System.Drawing.Size(30, 14);
            this.LabelLED2.Location = new System.Drawing.Point(this.LED2.Left, 6 + this.LED2.Height);
            this.LabelLED2.Font = new System.Drawing.Font("UniversCond", 9);
            this.LabelLED2.Text = "Pos.";
            this.ralvonoControlPanel1.Controls.Add(this.LED1);
            this.ralvonoControlPanel1.Controls.Add(this.LED2);
            this.ralvonoControlPanel1.Controls.Add(this.LabelLED1);
            this.ralvonoControlPanel1.Controls.Add(this.LabelLED2);

            this.Size = new System.Drawing.Size(100, 45);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ralvonoControlPanel1);
            this.Name = "ModuleFocusStabilizerStatusDisplay";
            this.ResumeLayout(false);
        }
            #endregion


        private System.ComponentModel.IContainer components;

            // Create Properties
        public LMSControlPanel ralvonoControlPanel1;
        /// <summary>
        /// LED1 carries the focus-control state and LED2 the hold-position state, as read by
        /// SetLEDColor; both are created at 20x20 and added to the panel.
        /// </summary>
        public RoundColorStatusLEDControl LED1;
		public RoundColorStatusLEDControl LED2;
		public LMSLabel LabelLED1;
		public LMSLabel LabelLED2;


    }
}
