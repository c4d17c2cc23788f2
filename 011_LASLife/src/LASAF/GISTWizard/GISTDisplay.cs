/*
 * Lays out a fixed-size control panel with a histogram-mode selector, a pixel-size field in nm,
 * eventlist and event-count labels and a "Create Image" button, and exposes the most recently
 * constructed instance through a static property.
 */
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.GUI;

namespace LASAF.GISTWizard {
    public class GISTDisplay : System.Windows.Forms.UserControl {
        private System.ComponentModel.IContainer components;

        // we only want one instance
        static private GISTDisplay _Instance;
        #region Dispose

        /// <summary>
        /// Disposes the designer container only on an explicit Dispose, not from the finalizer,
        /// before the base control releases its own resources.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Public, unlike the protected child controls, so outside code can reach the panel itself.
        /// </summary>
        public LMSControlPanel ControlPanelDisplay;
        protected LMSComboBox ComboBoxHistogramMode;
        protected RALVONOTextBox TextBoxPixelSize;
        protected LMSButton ButtonUpdate;
        protected LMSLabel LabelNoOfEvents;
        protected LMSLabel LabelEventlistName;
        protected LMSLabel LabelEventCounter;
        protected LMSLabel LabelPixelSize;
        protected LMSLabel Labelnm;
        protected LMSLabel LabelEventlist;
      
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.ControlPanelDisplay = new LMSControlPanel();
            this.ComboBoxHistogramMode = new LMSComboBox();
            this.Labelnm = new LMSLabel();
            this.LabelEventlistName = new LMSLabel();
            this.LabelPixelSize = new LMSLabel();
            this.LabelEventCounter = new LMSLabel();
            this.LabelEventlist = new LMSLabel();
            this.ButtonUpdate = new LMSButton();
            this.TextBoxPixelSize = new RALVONOTextBox();
            this.LabelNoOfEvents = new LMSLabel();
            this.ControlPanelDisplay.SuspendLayout();
            this.SuspendLayout();
            // 
            // ControlPanelDisplay
            // 
            this.ControlPanelDisplay.Animation = true;
            this.ControlPanelDisplay.BackColor = System.Drawing.Color.Transparent;
            this.ControlPanelDisplay.CaptionAsLink = false;
            this.ControlPanelDisplay.CaptionLine = true;
            this.ControlPanelDisplay.Controls.Add(this.ComboBoxHistogramMode);
            this.ControlPanelDisplay.Controls.Add(this.Labelnm);
            this.ControlPanelDisplay.Controls.Add(this.LabelPixelSize);
            this.ControlPanelDisplay.Controls.Add(this.LabelEventCounter);
            this.ControlPanelDisplay.Controls.Add(this.ButtonUpdate);
            this.ControlPanelDisplay.Controls.Add(this.TextBoxPixelSize);
            this.ControlPanelDisplay.Controls.Add(this.LabelEventlistName);
            this.ControlPanelDisplay.Controls.Add(this.LabelEventlist);
            this.ControlPanelDisplay.Controls.Add(this.LabelNoOfEvents);
            this.ControlPanelDisplay.CornerType = VelmeTro.GUI.RoundedCorner.TopLeft;
            this.ControlPanelDisplay.CustomBackColor = System.Drawing.Color.Transparent;
            this.ControlPanelDisplay.ExtendedHeight = 202;
            this.ControlPanelDisplay.Floating = false;
            this.ControlPanelDisplay.FloatingState = false;
            this.ControlPanelDisplay.Font = new System.Drawing.Font("UniversCond", 8F);
            this.ControlPanelDisplay.HelpIcon = false;
            this.ControlPanelDisplay.RALVONOContextMenu = null;
            this.ControlPanelDisplay.Location = new System.Drawing.Point(0, 0);
            this.ControlPanelDisplay.MdiParent = null;
            this.ControlPanelDisplay.Name = "ControlPanelDisplay";
            this.ControlPanelDisplay.Opacity = 0;
            this.ControlPanelDisplay.Owner = null;
            this.ControlPanelDisplay.PanelState = VelmeTro.GUI.ControlPanelState.Open;
            this.ControlPanelDisplay.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Stencil;
            this.ControlPanelDisplay.ShowInTaskbar = false;
            this.ControlPanelDisplay.Size = new System.Drawing.Size(297, 202);
            this.ControlPanelDisplay.Steps = 6;
            this.ControlPanelDisplay.TabIndex = 0;
            this.ControlPanelDisplay.Text = "High Resolution Image Calculation";
            this.ControlPanelDisplay.TopMost = false;
            this.ControlPanelDisplay.TransparentBackColorForce = false;
            this.ControlPanelDisplay.UseBackColor = false;
            // 
            // ComboBoxHistogramMode
            // 
            this.ComboBoxHistogramMode.BackColor = System.Drawing.Color.Transparent;
            this.ComboBoxHistogramMode.DataSource = null;
            this.ComboBoxHistogramMode.Font = new System.Drawing.Font("UniversCond", 8F);
            this.ComboBoxHistogramMode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.ComboBoxHistogramMode.ItemHeight = 13;
            this.ComboBoxHistogramMode.RALVONOContextMenu = null;
            this.ComboBoxHistogramMode.Location = new System.Drawing.Point(32, 34);
            this.ComboBoxHistogramMode.MaxDropDownItem = 6;
            this.ComboBoxHistogramMode.Name = "ComboBoxHistogramMode";
            this.ComboBoxHistogramMode.ReadOnly = true;
            this.ComboBoxHistogramMode.Selected = null;
            this.ComboBoxHistogramMode.SelectedIndex = -1;
            this.ComboBoxHistogramMode.SelectedIndexWithoutEvent = -1;
            this.ComboBoxHistogramMode.SelectedItem = null;
            this.ComboBoxHistogramMode.Size = new System.Drawing.Size(232, 23);
            this.ComboBoxHistogramMode.TabIndex = 17;
            this.ComboBoxHistogramMode.Text = "Histogram mode";
            // 
            // Labelnm
            // 
            this.Labelnm.AutoSize = true;
            this.Labelnm.BackColor = System.Drawing.Color.Transparent;
            this.Labelnm.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.Labelnm.BorderVisible = false;
            this.Labelnm.Font = new System.Drawing.Font("UniversCond", 8F);
            this.Labelnm.RALVONOContextMenu = null;
            this.Labelnm.Location = new System.Drawing.Point(243, 72);
            this.Labelnm.Name = "Labelnm";
            this.Labelnm.Size = new System.Drawing.Size(21, 13);
            this.Labelnm.TabIndex = 19;
            this.Labelnm.Text = "nm";
            // 
            // LabelEventlistName
            // 
            this.LabelEventlistName.AutoSize = true;
            this.LabelEventlistName.BackColor = System.Drawing.Color.Transparent;
            this.LabelEventlistName.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.LabelEventlistName.BorderVisible = false;
            this.LabelEventlistName.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelEventlistName.RALVONOContextMenu = null;
            this.LabelEventlistName.Location = new System.Drawing.Point(29, 121);
            this.LabelEventlistName.Name = "LabelEventlistName";
            this.LabelEventlistName.Size = new System.Drawing.Size(45, 13);
            this.LabelEventlistName.TabIndex = 21;
            this.LabelEventlistName.Text = "Eventlist";
            // 
            // LabelPixelSize
            // 
            this.LabelPixelSize.AutoSize = true;
            this.LabelPixelSize.BackColor = System.Drawing.Color.Transparent;
            this.LabelPixelSize.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.LabelPixelSize.BorderVisible = false;
            this.LabelPixelSize.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelPixelSize.RALVONOContextMenu = null;
            this.LabelPixelSize.Location = new System.Drawing.Point(29, 72);
            this.LabelPixelSize.Name = "LabelPixelSize";
            this.LabelPixelSize.Size = new System.Drawing.Size(91, 13);
            this.LabelPixelSize.TabIndex = 2;
            this.LabelPixelSize.Text = "Pixel Size in Image:";
            // 
            // LabelEventCounter
            // 
            this.LabelEventCounter.AutoSize = true;
            this.LabelEventCounter.BackColor = System.Drawing.Color.Transparent;
            this.LabelEventCounter.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.LabelEventCounter.BorderVisible = false;
            this.LabelEventCounter.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelEventCounter.RALVONOContextMenu = null;
            this.LabelEventCounter.Location = new System.Drawing.Point(29, 141);
            this.LabelEventCounter.Name = "LabelEventCounter";
            this.LabelEventCounter.Size = new System.Drawing.Size(114, 13);
            this.LabelEventCounter.TabIndex = 3;
            this.LabelEventCounter.Text = "Total number of events:";
            // 
            // LabelEventlist
            // 
            this.LabelEventlist.AutoSize = true;
            this.LabelEventlist.BackColor = System.Drawing.Color.Transparent;
            this.LabelEventlist.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.LabelEventlist.BorderVisible = false;
            this.LabelEventlist.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelEventlist.RALVONOContextMenu = null;
            this.LabelEventlist.Location = new System.Drawing.Point(29, 101);
            this.LabelEventlist.Name = "LabelEventlist";
            this.LabelEventlist.Size = new System.Drawing.Size(90, 13);
            this.LabelEventlist.TabIndex = 20;
            this.LabelEventlist.Text = "Selected eventlist:";
            this.LabelEventlist.Visible = true;
            // 
            // ButtonUpdate
            // 
            this.ButtonUpdate.BackColor = System.Drawing.Color.Transparent;
            this.ButtonUpdate.CornerType = VelmeTro.GUI.RoundedCorner.TopLeft;
            this.ButtonUpdate.FixAlignment = true;
            this.ButtonUpdate.FixButtonSize = VelmeTro.GUI.ButtonSize.Medium;
            this.ButtonUpdate.Font = new System.Drawing.Font("UniversCond", 8F);
            this.ButtonUpdate.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.ButtonUpdate.RALVONOContextMenu = null;
            this.ButtonUpdate.Location = new System.Drawing.Point(152, 161);
            this.ButtonUpdate.Name = "ButtonUpdate";
            this.ButtonUpdate.SecondTextLine = "";
            this.ButtonUpdate.Size = new System.Drawing.Size(112, 25);
            this.ButtonUpdate.TabIndex = 16;
            this.ButtonUpdate.Text = "Create Image";
            this.ButtonUpdate.UseVisualStyleBackColor = true;
            this.ButtonUpdate.Valid = false;
            // 
            // TextBoxPixelSize
            // 
            this.TextBoxPixelSize.AutoSubmit = false;
            this.TextBoxPixelSize.BackColor = System.Drawing.Color.Transparent;
            this.TextBoxPixelSize.Border = true;
            this.TextBoxPixelSize.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.TextBoxPixelSize.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.TextBoxPixelSize.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBoxPixelSize.ColorSignalIfSubmitted = true;
            this.TextBoxPixelSize.Font = new System.Drawing.Font("Arial", 8F);
            this.TextBoxPixelSize.ForeColor = System.Drawing.Color.Black;
            this.TextBoxPixelSize.IsDoubleDigit = true;
            this.TextBoxPixelSize.IsIntDigit = false;
            this.TextBoxPixelSize.RALVONOContextMenu = null;
            this.TextBoxPixelSize.Location = new System.Drawing.Point(152, 70);
            this.TextBoxPixelSize.Name = "TextBoxPixelSize";
            this.TextBoxPixelSize.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.TextBoxPixelSize.SignalInterval = 100;
            this.TextBoxPixelSize.Size = new System.Drawing.Size(85, 20);
            this.TextBoxPixelSize.SubmitInterval = 2000;
            this.TextBoxPixelSize.SubmitTextOnLostFocus = true;
            this.TextBoxPixelSize.TabIndex = 9;
            this.TextBoxPixelSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // LabelNoOfEvents
            // 
            this.LabelNoOfEvents.BackColor = System.Drawing.Color.Transparent;
            this.LabelNoOfEvents.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.LabelNoOfEvents.BorderVisible = false;
            this.LabelNoOfEvents.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelNoOfEvents.RALVONOContextMenu = null;
            this.LabelNoOfEvents.Location = new System.Drawing.Point(152, 141);
            this.LabelNoOfEvents.Name = "LabelNoOfEvents";
            this.LabelNoOfEvents.Size = new System.Drawing.Size(85, 13);
            this.LabelNoOfEvents.TabIndex = 18;
            this.LabelNoOfEvents.Text = "15";
            this.LabelNoOfEvents.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // GISTDisplay
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.ControlPanelDisplay);
            this.Name = "GISTDisplay";
            this.Size = new System.Drawing.Size(297, 202);
            this.ControlPanelDisplay.ResumeLayout(false);
            this.ControlPanelDisplay.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        #region Constructor

        /// <summary>
        /// Each construction overwrites the shared instance, so only the latest display stays
        /// reachable through Instance.
        /// </summary>
        public GISTDisplay() {
            InitializeComponent();
          // set the instance
            _Instance = this;
     
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Returns null until a GISTDisplay has been constructed.
        /// </summary>
        public static GISTDisplay Instance {

            get { return _Instance; }
        }
        #endregion
    }
}
