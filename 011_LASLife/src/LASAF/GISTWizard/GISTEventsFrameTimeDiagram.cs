/*
 * Shows an events-per-frame time diagram in a captioned control panel, with an averaging
 * frame-count box above a grey placeholder rectangle. The constructor builds the layout and
 * publishes the control through the static Instance. initHistogramm later replaces the placeholder
 * with a quantification chart container of the same bounds.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LASAF.GISTWizard
{
    public class GISTEventsFrameTimeDiagram : UserControl
    {
        public GISTEventsFrameTimeDiagram()
        {
            InitializeComponent();
            _Instance = this;
        }

        /// <summary>
        /// Holds the most recently constructed control. Instance returns null until one has been
        /// created.
        /// </summary>
        private static GISTEventsFrameTimeDiagram _Instance;
        public static GISTEventsFrameTimeDiagram Instance
        {
            get { return _Instance; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region VS-DesignerVariables

        private IContainer components;
        public VelmeTro.GUI.LMSControlPanel ControlPanel;
        protected VelmeTro.GUI.RALVONOTextBox TextBoxFrameAverage;
        protected VelmeTro.GUI.LMSLabel LabelEventlistName;
        protected VelmeTro.GUI.LMSLabel LabelAverage;
        protected VelmeTro.GUI.LMSLabel LabelFrame;

        private global::VelmeTro.Drawing.LMSRectangle PlatzhalterRectangle;
        protected Quantification.QuantificationChartContainer m_ContainerFTHistogram;

        #endregion


        private void InitializeComponent()
        {
            this.ControlPanel = new VelmeTro.GUI.LMSControlPanel();
            this.LabelEventlistName = new VelmeTro.GUI.LMSLabel();
            this.PlatzhalterRectangle = new global::VelmeTro.Drawing.LMSRectangle();
            this.TextBoxFrameAverage = new VelmeTro.GUI.RALVONOTextBox();
            this.LabelAverage = new VelmeTro.GUI.LMSLabel();
            this.LabelFrame = new VelmeTro.GUI.LMSLabel();
            this.ControlPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // ControlPanel
            // 
            this.ControlPanel.Animation = true;
            this.ControlPanel.BackColor = Color.Transparent;
            this.ControlPanel.CaptionAsLink = false;
            this.ControlPanel.CaptionLine = true;
            this.ControlPanel.Controls.Add(this.LabelEventlistName);
            this.ControlPanel.Controls.Add(this.PlatzhalterRectangle);
            this.ControlPanel.Controls.Add(this.TextBoxFrameAverage);
            this.ControlPanel.Controls.Add(this.LabelAverage);
            this.ControlPanel.Controls.Add(this.LabelFrame);
            this.ControlPanel.CornerType = global::VelmeTro.GUI.RoundedCorner.All;
            this.ControlPanel.CustomBackColor = Color.Transparent;
            this.ControlPanel.ExtendedHeight = 320;
            this.ControlPanel.Floating = false;
            this.ControlPanel.FloatingState = false;
            this.ControlPanel.Font = new Font("UniversCond", 8F);
            this.ControlPanel.HelpIcon = false;
            this.ControlPanel.LMSContextMenu = null;
            this.ControlPanel.Location = new Point(0, 0);
            this.ControlPanel.MdiParent = null;
            this.ControlPanel.Name = "ControlPanel";
            this.ControlPanel.Opacity = 0;
            this.ControlPanel.Owner = null;
            this.ControlPanel.PanelState = global::VelmeTro.GUI.ControlPanelState.Enabled;
            this.ControlPanel.PanelStyle = global::VelmeTro.GUI.ControlPanelStyle.Default;
            this.ControlPanel.ShowInTaskbar = false;
            this.ControlPanel.Size = new Size(530, 320);
            this.ControlPanel.Steps = 6;
            this.ControlPanel.TabIndex = 0;
            this.ControlPanel.Text = "Events/Frame-Time-Diagram";
            this.ControlPanel.TopMost = false;
            this.ControlPanel.TransparentBackColorForce = false;
            this.ControlPanel.UseBackColor = false;
            // 
            // LabelEventlistName
            // 
            this.LabelEventlistName.BackColor = Color.Transparent;
            this.LabelEventlistName.BorderColor = Color.FromArgb(127, 128, 128);
            this.LabelEventlistName.BorderVisible = false;
            this.LabelEventlistName.Font = new Font("UniversCond", 8F);
            this.LabelEventlistName.LMSContextMenu = null;
            this.LabelEventlistName.Location = new Point(219, 37);
            this.LabelEventlistName.Name = "LabelEventlistName";
            this.LabelEventlistName.Size = new Size(289, 13);
            this.LabelEventlistName.TabIndex = 6;
            this.LabelEventlistName.Text = "Eventlist";
            this.LabelEventlistName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // PlatzhalterRectangle
            // 
            this.PlatzhalterRectangle.BackColor = Color.Transparent;
            this.PlatzhalterRectangle.FillColor = Color.WhiteSmoke;
            this.PlatzhalterRectangle.LineColor = Color.Black;
            this.PlatzhalterRectangle.LineStrength = 1F;
            this.PlatzhalterRectangle.Location = new Point(15, 61);
            this.PlatzhalterRectangle.Name = "PlatzhalterRectangle";
            this.PlatzhalterRectangle.Size = new Size(500, 250);
            this.PlatzhalterRectangle.TabIndex = 5;
            this.PlatzhalterRectangle.Text = "lmsRectangle1";
            // 
            // TextBoxFrameAverage
            // 
            this.TextBoxFrameAverage.AutoSubmit = false;
            this.TextBoxFrameAverage.BackColor = Color.Transparent;
            this.TextBoxFrameAverage.Border = true;
            this.TextBoxFrameAverage.BorderColorBottom = Color.FromArgb(127, 128, 128);
            this.TextBoxFrameAverage.BorderColorTop = Color.FromArgb(35, 39, 46);
            this.TextBoxFrameAverage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBoxFrameAverage.ColorSignalIfSubmitted = true;
            this.TextBoxFrameAverage.Font = new Font("Arial", 8F);
            this.TextBoxFrameAverage.ForeColor = Color.Black;
            this.TextBoxFrameAverage.IsDoubleDigit = false;
            this.TextBoxFrameAverage.IsIntDigit = true;
            this.TextBoxFrameAverage.LMSContextMenu = null;
            this.TextBoxFrameAverage.Location = new Point(79, 35);
            this.TextBoxFrameAverage.Name = "TextBoxFrameAverage";
            this.TextBoxFrameAverage.SignalColor = Color.FromArgb(166, 68, 41);
            this.TextBoxFrameAverage.SignalInterval = 100;
            this.TextBoxFrameAverage.Size = new Size(72, 20);
            this.TextBoxFrameAverage.SubmitInterval = 2000;
            this.TextBoxFrameAverage.SubmitTextOnLostFocus = true;
            this.TextBoxFrameAverage.TabIndex = 3;
            this.TextBoxFrameAverage.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // LabelAverage
            // 
            this.LabelAverage.AutoSize = true;
            this.LabelAverage.BackColor = Color.Transparent;
            this.LabelAverage.BorderColor = Color.FromArgb(127, 128, 128);
            this.LabelAverage.BorderVisible = false;
            this.LabelAverage.Font = new Font("UniversCond", 8F);
            this.LabelAverage.LMSContextMenu = null;
            this.LabelAverage.Location = new Point(18, 37);
            this.LabelAverage.Name = "LabelAverage";
            this.LabelAverage.Size = new Size(55, 13);
            this.LabelAverage.TabIndex = 2;
            this.LabelAverage.Text = "Averaging";
            // 
            // LabelFrame
            // 
            this.LabelFrame.AutoSize = true;
            this.LabelFrame.BackColor = Color.Transparent;
            this.LabelFrame.BorderColor = Color.FromArgb(127, 128, 128);
            this.LabelFrame.BorderVisible = false;
            this.LabelFrame.Font = new Font("UniversCond", 8F);
            this.LabelFrame.LMSContextMenu = null;
            this.LabelFrame.Location = new Point(157, 37);
            this.LabelFrame.Name = "LabelFrame";
            this.LabelFrame.Size = new Size(39, 13);
            this.LabelFrame.TabIndex = 4;
            this.LabelFrame.Text = "frames";
            // 
            // GISTEventsFrameTimeDiagram
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.ControlPanel);
            this.Name = "GISTEventsFrameTimeDiagram";
            this.Size = new Size(530, 320);
            this.ControlPanel.ResumeLayout(false);
            this.ControlPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Each call builds a new chart container from the given entries and results collection.
        /// </summary>
        public void initHistogramm(Quantification.ChartSubjectEntries QEntries, Quantification.QuantificationResultsCollection ResultsCollection, bool CoupleCharts)
        {
            // The container gets the placeholder's exact bounds (15,61, 500x250), so the chart
            // takes over the placeholder's slot in the panel.
            m_ContainerFTHistogram = new Quantification.QuantificationChartContainer(QEntries, ResultsCollection, CoupleCharts);
            this.m_ContainerFTHistogram.Location = new Point(15, 61);
            this.m_ContainerFTHistogram.Size = new Size(500, 250);
            this.ControlPanel.Controls.Add(m_ContainerFTHistogram);
            // so liegt die Box schon im ControlPanel vor
            this.ControlPanel.Controls.Remove(this.PlatzhalterRectangle);
        }
    }
}
