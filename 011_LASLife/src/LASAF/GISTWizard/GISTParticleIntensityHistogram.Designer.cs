namespace LASAF.GISTWizard
{
    public class GISTParticleIntensityHistogram : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public VelmeTro.GUI.LMSControlPanel ControlPanel;
        protected VelmeTro.GUI.RALVONOTextBox TextBoxBinSize;
        protected VelmeTro.GUI.LMSLabel LabelBinSize;
        protected VelmeTro.GUI.LMSLabel LabelRangePhotonCount;
        protected VelmeTro.GUI.LMSLabel LabelEventsInRange;
        protected VelmeTro.GUI.LMSLabel LabelTotalPhotonCount;
        protected VelmeTro.GUI.LMSLabel LabelTotalEvents;
        protected VelmeTro.GUI.LMSLabel LabelRangePhotonCountValue;
        protected VelmeTro.GUI.LMSLabel LabelEventsInRangeValue;
        protected VelmeTro.GUI.LMSLabel LabelTotalPhotonCountValue;
        protected VelmeTro.GUI.LMSLabel LabelTotalEventsValue;
        private VelmeTro.Drawing.LMSRectangle RectangleRangeEvents;
        private VelmeTro.Drawing.LMSRectangle RectangleTotalEvents;
        protected VelmeTro.Drawing.LMSRectangle PlatzhalterRectangle;
        protected Quantification.QuantificationChartContainer m_ContainerPartIntHistogram;

        /// <summary>
        /// Static access variable for singleton functionality
        /// </summary>
        private static GISTParticleIntensityHistogram _Instance;

        /// <summary>
        /// Static Read-Only access to the most recently created instance.
        /// </summary>
        public static GISTParticleIntensityHistogram Instance
        {
            get
            {
                return _Instance;
            }
        }

        #region Windows Form Designer generated code

        public GISTParticleIntensityHistogram()
        {
            InitializeComponent();
            _Instance = this;
        }
        
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
        private void InitializeComponent()
        {
            this.ControlPanel = new VelmeTro.GUI.LMSControlPanel();
            this.PlatzhalterRectangle = new VelmeTro.Drawing.LMSRectangle();
            this.TextBoxBinSize = new VelmeTro.GUI.RALVONOTextBox();
            this.LabelRangePhotonCount = new VelmeTro.GUI.LMSLabel();
            this.LabelTotalPhotonCountValue = new VelmeTro.GUI.LMSLabel();
            this.LabelRangePhotonCountValue = new VelmeTro.GUI.LMSLabel();
            this.LabelEventsInRangeValue = new VelmeTro.GUI.LMSLabel();
            this.LabelEventsInRange = new VelmeTro.GUI.LMSLabel();
            this.LabelBinSize = new VelmeTro.GUI.LMSLabel();
            this.LabelTotalPhotonCount = new VelmeTro.GUI.LMSLabel();
            this.LabelTotalEvents = new VelmeTro.GUI.LMSLabel();
            this.LabelTotalEventsValue = new VelmeTro.GUI.LMSLabel();
            this.RectangleTotalEvents = new VelmeTro.Drawing.LMSRectangle();
            this.RectangleRangeEvents = new VelmeTro.Drawing.LMSRectangle();
            this.ControlPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // ControlPanel
            // 
            this.ControlPanel.Animation = true;
            this.ControlPanel.AutoSize = true;
            this.ControlPanel.BackColor = System.Drawing.Color.Transparent;
            this.ControlPanel.CaptionAsLink = false;
            this.ControlPanel.CaptionLine = true;
            this.ControlPanel.Controls.Add(this.PlatzhalterRectangle);
            this.ControlPanel.Controls.Add(this.TextBoxBinSize);
            this.ControlPanel.Controls.Add(this.LabelRangePhotonCount);
            this.ControlPanel.Controls.Add(this.LabelTotalPhotonCountValue);
            this.ControlPanel.Controls.Add(this.LabelRangePhotonCountValue);
            this.ControlPanel.Controls.Add(this.LabelEventsInRangeValue);
            this.ControlPanel.Controls.Add(this.LabelEventsInRange);
            this.ControlPanel.Controls.Add(this.LabelBinSize);
            this.ControlPanel.Controls.Add(this.LabelTotalPhotonCount);
            this.ControlPanel.Controls.Add(this.LabelTotalEvents);
            this.ControlPanel.Controls.Add(this.LabelTotalEventsValue);
            this.ControlPanel.Controls.Add(this.RectangleTotalEvents);
            this.ControlPanel.Controls.Add(this.RectangleRangeEvents);
            this.ControlPanel.CornerType = VelmeTro.GUI.RoundedCorner.All;
            this.ControlPanel.CustomBackColor = System.Drawing.Color.Transparent;
            this.ControlPanel.ExtendedHeight = 340;
            this.ControlPanel.Floating = false;
            this.ControlPanel.FloatingState = false;
            this.ControlPanel.Font = new System.Drawing.Font("UniversCond", 8F);
            this.ControlPanel.HelpIcon = false;
            this.ControlPanel.LMSContextMenu = null;
            this.ControlPanel.Location = new System.Drawing.Point(0, 0);
            this.ControlPanel.MdiParent = null;
            this.ControlPanel.Name = "ControlPanel";
            this.ControlPanel.Opacity = 0D;
            this.ControlPanel.Owner = null;
            this.ControlPanel.PanelState = VelmeTro.GUI.ControlPanelState.ExtendedState;
            this.ControlPanel.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Caption;
            this.ControlPanel.ShowInTaskbar = false;
            this.ControlPanel.Size = new System.Drawing.Size(840, 340);
            this.ControlPanel.Steps = 6;
            this.ControlPanel.TabIndex = 0;
            this.ControlPanel.Text = "Particle Intensity Histogram";
            this.ControlPanel.TopMost = false;
            this.ControlPanel.TransparentBackColorForce = false;
            this.ControlPanel.UseBackColor = false;
            // 
            // PlatzhalterRectangle
            // 
            this.PlatzhalterRectangle.BackColor = System.Drawing.Color.Transparent;
            this.PlatzhalterRectangle.FillColor = System.Drawing.Color.Snow;
            this.PlatzhalterRectangle.LineColor = System.Drawing.Color.Black;
            this.PlatzhalterRectangle.LineStrength = 1F;
            this.PlatzhalterRectangle.Location = new System.Drawing.Point(15, 35);
            this.PlatzhalterRectangle.Name = "PlatzhalterRectangle";
            this.PlatzhalterRectangle.Size = new System.Drawing.Size(635, 300);
            this.PlatzhalterRectangle.TabIndex = 42;
            this.PlatzhalterRectangle.Text = "lmsRectangle1";
            // 
            // TextBoxBinSize
            // 
            this.TextBoxBinSize.AutoSubmit = false;
            this.TextBoxBinSize.BackColor = System.Drawing.Color.White;
            this.TextBoxBinSize.Border = true;
            this.TextBoxBinSize.BorderColorBottom = System.Drawing.Color.FromArgb(127, 128, 128);
            this.TextBoxBinSize.BorderColorTop = System.Drawing.Color.FromArgb(35, 39, 46);
            this.TextBoxBinSize.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBoxBinSize.ColorSignalIfSubmitted = true;
            this.TextBoxBinSize.Font = new System.Drawing.Font("Arial", 8F);
            this.TextBoxBinSize.ForeColor = System.Drawing.Color.Black;
            this.TextBoxBinSize.IsDoubleDigit = false;
            this.TextBoxBinSize.IsIntDigit = true;
            this.TextBoxBinSize.LMSContextMenu = null;
            this.TextBoxBinSize.Location = new System.Drawing.Point(724, 268);
            this.TextBoxBinSize.Name = "TextBoxBinSize";
            this.TextBoxBinSize.SignalColor = System.Drawing.Color.FromArgb(166, 68, 41);
            this.TextBoxBinSize.SignalInterval = 100;
            this.TextBoxBinSize.Size = new System.Drawing.Size(56, 20);
            this.TextBoxBinSize.SubmitInterval = 2000;
            this.TextBoxBinSize.SubmitTextOnLostFocus = true;
            this.TextBoxBinSize.TabIndex = 24;
            this.TextBoxBinSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // LabelRangePhotonCount
            // 
            this.LabelRangePhotonCount.BackColor = System.Drawing.Color.Transparent;
            this.LabelRangePhotonCount.BorderColor = System.Drawing.Color.FromArgb(127, 128, 128);
            this.LabelRangePhotonCount.BorderVisible = false;
            this.LabelRangePhotonCount.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelRangePhotonCount.LMSContextMenu = null;
            this.LabelRangePhotonCount.Location = new System.Drawing.Point(663, 141);
            this.LabelRangePhotonCount.Margin = new System.Windows.Forms.Padding(0);
            this.LabelRangePhotonCount.Name = "LabelRangePhotonCount";
            this.LabelRangePhotonCount.Size = new System.Drawing.Size(105, 13);
            this.LabelRangePhotonCount.TabIndex = 25;
            this.LabelRangePhotonCount.Text = "Avg. Photon Count";
            // 
            // LabelTotalPhotonCountValue
            // 
            this.LabelTotalPhotonCountValue.BackColor = System.Drawing.Color.Transparent;
            this.LabelTotalPhotonCountValue.BorderColor = System.Drawing.Color.FromArgb(127, 128, 128);
            this.LabelTotalPhotonCountValue.BorderVisible = false;
            this.LabelTotalPhotonCountValue.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelTotalPhotonCountValue.LMSContextMenu = null;
            this.LabelTotalPhotonCountValue.Location = new System.Drawing.Point(771, 69);
            this.LabelTotalPhotonCountValue.Margin = new System.Windows.Forms.Padding(0);
            this.LabelTotalPhotonCountValue.Name = "LabelTotalPhotonCountValue";
            this.LabelTotalPhotonCountValue.Size = new System.Drawing.Size(46, 13);
            this.LabelTotalPhotonCountValue.TabIndex = 37;
            this.LabelTotalPhotonCountValue.Text = "1002";
            this.LabelTotalPhotonCountValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LabelRangePhotonCountValue
            // 
            this.LabelRangePhotonCountValue.BackColor = System.Drawing.Color.Transparent;
            this.LabelRangePhotonCountValue.BorderColor = System.Drawing.Color.FromArgb(127, 128, 128);
            this.LabelRangePhotonCountValue.BorderVisible = false;
            this.LabelRangePhotonCountValue.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelRangePhotonCountValue.LMSContextMenu = null;
            this.LabelRangePhotonCountValue.Location = new System.Drawing.Point(768, 141);
            this.LabelRangePhotonCountValue.Margin = new System.Windows.Forms.Padding(0);
            this.LabelRangePhotonCountValue.Name = "LabelRangePhotonCountValue";
            this.LabelRangePhotonCountValue.Size = new System.Drawing.Size(49, 13);
            this.LabelRangePhotonCountValue.TabIndex = 39;
            this.LabelRangePhotonCountValue.Text = "1001";
            this.LabelRangePhotonCountValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LabelEventsInRangeValue
            // 
            this.LabelEventsInRangeValue.BackColor = System.Drawing.Color.Transparent;
            this.LabelEventsInRangeValue.BorderColor = System.Drawing.Color.FromArgb(127, 128, 128);
            this.LabelEventsInRangeValue.BorderVisible = false;
            this.LabelEventsInRangeValue.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelEventsInRangeValue.LMSContextMenu = null;
            this.LabelEventsInRangeValue.Location = new System.Drawing.Point(771, 116);
            this.LabelEventsInRangeValue.Name = "LabelEventsInRangeValue";
            this.LabelEventsInRangeValue.Size = new System.Drawing.Size(46, 13);
            this.LabelEventsInRangeValue.TabIndex = 38;
            this.LabelEventsInRangeValue.Text = "1.500.000";
            this.LabelEventsInRangeValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LabelEventsInRange
            // 
            this.LabelEventsInRange.BackColor = System.Drawing.Color.Transparent;
            this.LabelEventsInRange.BorderColor = System.Drawing.Color.FromArgb(127, 128, 128);
            this.LabelEventsInRange.BorderVisible = false;
            this.LabelEventsInRange.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelEventsInRange.LMSContextMenu = null;
            this.LabelEventsInRange.Location = new System.Drawing.Point(663, 116);
            this.LabelEventsInRange.Margin = new System.Windows.Forms.Padding(0);
            this.LabelEventsInRange.Name = "LabelEventsInRange";
            this.LabelEventsInRange.Size = new System.Drawing.Size(105, 13);
            this.LabelEventsInRange.TabIndex = 30;
            this.LabelEventsInRange.Text = "No. of Events in Range";
            // 
            // LabelBinSize
            // 
            this.LabelBinSize.AutoSize = true;
            this.LabelBinSize.BackColor = System.Drawing.Color.Transparent;
            this.LabelBinSize.BorderColor = System.Drawing.Color.FromArgb(127, 128, 128);
            this.LabelBinSize.BorderVisible = false;
            this.LabelBinSize.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelBinSize.LMSContextMenu = null;
            this.LabelBinSize.Location = new System.Drawing.Point(663, 270);
            this.LabelBinSize.Name = "LabelBinSize";
            this.LabelBinSize.Size = new System.Drawing.Size(43, 13);
            this.LabelBinSize.TabIndex = 23;
            this.LabelBinSize.Text = "Bin size:";
            // 
            // LabelTotalPhotonCount
            // 
            this.LabelTotalPhotonCount.BackColor = System.Drawing.Color.Transparent;
            this.LabelTotalPhotonCount.BorderColor = System.Drawing.Color.FromArgb(127, 128, 128);
            this.LabelTotalPhotonCount.BorderVisible = false;
            this.LabelTotalPhotonCount.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelTotalPhotonCount.LMSContextMenu = null;
            this.LabelTotalPhotonCount.Location = new System.Drawing.Point(663, 69);
            this.LabelTotalPhotonCount.Margin = new System.Windows.Forms.Padding(0);
            this.LabelTotalPhotonCount.Name = "LabelTotalPhotonCount";
            this.LabelTotalPhotonCount.Size = new System.Drawing.Size(105, 13);
            this.LabelTotalPhotonCount.TabIndex = 29;
            this.LabelTotalPhotonCount.Text = "Avg. Photon Count";
            // 
            // LabelTotalEvents
            // 
            this.LabelTotalEvents.BackColor = System.Drawing.Color.Transparent;
            this.LabelTotalEvents.BorderColor = System.Drawing.Color.FromArgb(127, 128, 128);
            this.LabelTotalEvents.BorderVisible = false;
            this.LabelTotalEvents.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelTotalEvents.LMSContextMenu = null;
            this.LabelTotalEvents.Location = new System.Drawing.Point(663, 44);
            this.LabelTotalEvents.Margin = new System.Windows.Forms.Padding(0);
            this.LabelTotalEvents.Name = "LabelTotalEvents";
            this.LabelTotalEvents.Size = new System.Drawing.Size(105, 13);
            this.LabelTotalEvents.TabIndex = 28;
            this.LabelTotalEvents.Text = "Total No. of Events";
            // 
            // LabelTotalEventsValue
            // 
            this.LabelTotalEventsValue.BackColor = System.Drawing.Color.Transparent;
            this.LabelTotalEventsValue.BorderColor = System.Drawing.Color.FromArgb(127, 128, 128);
            this.LabelTotalEventsValue.BorderVisible = false;
            this.LabelTotalEventsValue.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelTotalEventsValue.LMSContextMenu = null;
            this.LabelTotalEventsValue.Location = new System.Drawing.Point(768, 44);
            this.LabelTotalEventsValue.Margin = new System.Windows.Forms.Padding(0);
            this.LabelTotalEventsValue.Name = "LabelTotalEventsValue";
            this.LabelTotalEventsValue.Size = new System.Drawing.Size(49, 13);
            this.LabelTotalEventsValue.TabIndex = 36;
            this.LabelTotalEventsValue.Text = "1.600.000";
            this.LabelTotalEventsValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // RectangleTotalEvents
            // 
            this.RectangleTotalEvents.BackColor = System.Drawing.Color.Transparent;
            this.RectangleTotalEvents.FillColor = System.Drawing.Color.Transparent;
            this.RectangleTotalEvents.LineColor = System.Drawing.Color.Black;
            this.RectangleTotalEvents.LineStrength = 1F;
            this.RectangleTotalEvents.Location = new System.Drawing.Point(656, 35);
            this.RectangleTotalEvents.Name = "RectangleTotalEvents";
            this.RectangleTotalEvents.Size = new System.Drawing.Size(169, 57);
            this.RectangleTotalEvents.TabIndex = 40;
            // 
            // RectangleRangeEvents
            // 
            this.RectangleRangeEvents.BackColor = System.Drawing.Color.Transparent;
            this.RectangleRangeEvents.FillColor = System.Drawing.Color.Transparent;
            this.RectangleRangeEvents.LineColor = System.Drawing.Color.Black;
            this.RectangleRangeEvents.LineStrength = 1F;
            this.RectangleRangeEvents.Location = new System.Drawing.Point(656, 107);
            this.RectangleRangeEvents.Name = "RectangleRangeEvents";
            this.RectangleRangeEvents.Size = new System.Drawing.Size(169, 57);
            this.RectangleRangeEvents.TabIndex = 41;
            this.RectangleRangeEvents.Text = "lmsRectangle2";
            // 
            // GISTParticleIntensityHistogram
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.ControlPanel);
            this.Name = "GISTParticleIntensityHistogram";
            this.Size = new System.Drawing.Size(840, 340);
            this.ControlPanel.ResumeLayout(false);
            this.ControlPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public void initHistogramm(Quantification.ChartSubjectEntries QEntries, Quantification.QuantificationResultsCollection ResultsCollection, bool CoupleCharts)
        {
            m_ContainerPartIntHistogram = new Quantification.QuantificationChartContainer(QEntries, ResultsCollection, CoupleCharts);
            m_ContainerPartIntHistogram.Location = new System.Drawing.Point(15, 35);
            m_ContainerPartIntHistogram.Size = new System.Drawing.Size(635, 300);
            ControlPanel.Controls.Add(m_ContainerPartIntHistogram);
            ControlPanel.Controls.Remove(PlatzhalterRectangle);
        }


        #endregion        
        
    }
}
