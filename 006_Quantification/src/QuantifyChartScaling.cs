/*
 * Dialog for editing the visible X range of a quantification chart through a shared
 * GlobalChartDimensions entry. The constructor snapshots the entry's dimensions and fills the X
 * fields via InitX, scaled by a power-of-ten exponent. Each edit, or checking X auto scaling,
 * writes a modified clone back to the entry and calls SubjectManager.Update so observers see it at
 * once. Cancel restores the snapshot, Apply only closes, and an observer on the same entry
 * repaints the dialog when the entry changes.
 */
using System;
using System.Windows.Forms;
using VelmeTro.GUI;
using SoftwarePatterns;
using ChartControl;
using CommonDataStructures.SISystem;

namespace Quantification
{
    /// <summary>
    /// This dialog lets the user set the X axis scaling of a quantification chart.
    /// </summary>
    public class QuantifyChartScaling : LMSForm, IDisposable
    {
        private IObserver m_Observer;
        /// <summary>
        /// Shared entry that holds the chart dimensions; every change made here is written into it.
        /// </summary>
        private ITSubjectEntry<GlobalChartDimensions> m_GlobalXScalingEntry = null;
        private EAutoScalingType m_eFirstXAuto;
        private EAutoScalingType m_eFirstYAuto;
        /// <summary>
        /// Snapshot cloned at construction, so later edits to the entry do not alter it; Cancel
        /// restores this.
        /// </summary>
        private GlobalChartDimensions m_FirstChartDims = null;
        /// <summary>
        /// Power-of-ten exponent used to scale values between the entry and the X fields.
        /// </summary>
        private int m_XFactor = 1;
        private int m_YFactor = 1;
 
        private QuantificationSingleChartObserver m_OwnerChart = null;

        private System.ComponentModel.IContainer components = null;
        private RALVONOFrameLabel lmsFrameLabelXAxis;
        private RALVONOFrameLabel lmsFrameLabelYAxis;
        private LMSLabel LabelUnitXmin;
        private LMSLabel LabelUnitXmax;
        private LMSLabel LabelXMax;
        private LMSLabel LabelXMin;
        private LMSLabel LabelUnitYMin;
        private LMSLabel LabelUnitYMax;
        private LMSLabel LabelYMax;
        private LMSLabel LabelYmin;
        private LMSNumericUpDown XMaxNumeric;
        private LMSNumericUpDown XMinNumeric;
        private LMSNumericUpDown YMinNumeric;
        private LMSNumericUpDown YmaxNumeric;
        private LMSCheckBox CheckBoxXAuto;
        private LMSButton ButtonApply;
        private LMSButton ButtonCancel;
        private LMSLabel lmsLabel1;
        private LMSLabel lmsLabel2;
        private LMSCheckBox CheckBoxYAuto;


        /// <summary>
        /// Constructor
        /// </summary>
        public QuantifyChartScaling()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Only this constructor attaches an entry and an observer; the parameterless one just
        /// builds the controls.
        /// </summary>
        public QuantifyChartScaling(QuantificationSingleChartObserver chart, ITSubjectEntry<GlobalChartDimensions> GlobalScalingEntry)
        {
            m_OwnerChart = chart;
            m_GlobalXScalingEntry = GlobalScalingEntry;
            // Cloned before any edit so Cancel has an independent copy of the starting state.
            m_FirstChartDims = (GlobalChartDimensions)GlobalScalingEntry.Value.Clone();
            m_Observer = SubjectManager.CreateObserver("QuantifyChartScaling");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(m_Observer_UpdateEvent);
            // Registered on the same entry this dialog writes to, so its own updates also raise
            // UpdateEvent.
            m_Observer.Register(m_GlobalXScalingEntry);
            this.InitializeComponent();
            this.MinimizeBox = MinimizeBtnBox.Visible = false;
            this.MaximizeBox = MaximizeBtnBox.Visible = false;
            Resizeable = false;
            InitX();
        }

        #region IDispose Members

        protected override void Dispose(bool disposing)
        {
            // Disposed whatever the disposing flag is, so the entry stops notifying this dialog.
            if (m_Observer != null)
            {
                m_Observer.Dispose();
                m_Observer = null;
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
       
        void m_Observer_UpdateEvent(object source, EventArgs e)
        {
           this.Update();
        }

        void InitX()
        {
            GlobalChartDimensions tempDims = m_GlobalXScalingEntry.Value;
            // determine exponents for display
            double viewWidth = tempDims.ViewXMax - tempDims.ViewXMin;
            LMSQuantity lmsQa = new LMSQuantity();
            // The exponent comes from the view width, not the global width, and stays fixed while
            // the dialog is open.
            m_XFactor = lmsQa.GetNiceExponent(viewWidth);
            // Ranges are set before the values so that the view values land inside the global
            // bounds.
            XMinNumeric.Minimum = (decimal)(tempDims.GlobalXMin / Math.Pow(10, m_XFactor));
            XMinNumeric.Maximum = (decimal)(tempDims.GlobalXMax / Math.Pow(10, m_XFactor));
            XMaxNumeric.Minimum = (decimal)(tempDims.GlobalXMin / Math.Pow(10, m_XFactor));
            XMaxNumeric.Maximum = (decimal)(tempDims.GlobalXMax / Math.Pow(10, m_XFactor));
            // Worked example: with m_XFactor 3 and ViewXMin 2000, the field shows 2000 / 10^3 = 2.
            XMinNumeric.Value = (decimal)(tempDims.ViewXMin / Math.Pow(10, m_XFactor));
            XMaxNumeric.Value = (decimal)(tempDims.ViewXMax / Math.Pow(10, m_XFactor));
            LabelUnitXmin.Text = lmsQa.GetScientificNominator(viewWidth);
            LabelUnitXmax.Text = lmsQa.GetScientificNominator(viewWidth);
        }
        void UpdateViewX()
        {
            GlobalChartDimensions tempDims = (GlobalChartDimensions)(m_GlobalXScalingEntry.Value.Clone());
            // Dividing by 10^-m_XFactor multiplies by 10^m_XFactor, undoing the scaling in InitX;
            // a field value of 2 with exponent 3 becomes 2000.
            tempDims.ViewXMin = (double)XMinNumeric.Value / Math.Pow(10, -m_XFactor);
            tempDims.ViewXMax = (double)XMaxNumeric.Value / Math.Pow(10, -m_XFactor);

            // Assigns a modified clone rather than editing the stored object, so the entry sees a
            // new value.
            m_GlobalXScalingEntry.Value = tempDims;
            SubjectManager.Update();
        }
        void UpdateY()
        {
        }
        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            // Restores the snapshot from construction, undoing every change made while the dialog
            // was open.
            m_GlobalXScalingEntry.Set(m_FirstChartDims);
            SubjectManager.Update();
            this.Close();
        }

        private void ButtonApply_Click(object sender, EventArgs e)
        {
            // Edits were already written to the entry as they were made, so Apply only has to
            // close.
            this.Close();
        }

        private void CheckBoxXAuto_CheckedChanged(object sender, EventArgs e)
        {
            // Only checking acts; unchecking leaves the current view range unchanged.
            if (CheckBoxXAuto.Checked)
            {
                GlobalChartDimensions tempDims = (GlobalChartDimensions)(m_GlobalXScalingEntry.Value.Clone());

                // Auto scaling sets the view to the full global extent on X.
                tempDims.ViewXMin = tempDims.GlobalXMin;
                tempDims.ViewXMax = tempDims.GlobalXMax;
                // The fields use the same exponent as InitX so their display matches the stored
                // values.
                XMinNumeric.Value = (decimal)(tempDims.GlobalXMin / Math.Pow(10, m_XFactor));
                XMaxNumeric.Value = (decimal)(tempDims.GlobalXMax / Math.Pow(10, m_XFactor));
                m_GlobalXScalingEntry.Value = tempDims;
                SubjectManager.Update();
            }
        }

        private void CheckBoxYAuto_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void XMinNumeric_Click(object sender, EventArgs e)
        {
            // Clicking a field pushes its current value to the entry, just as a value change does.
            UpdateViewX();
        }

        private void XMaxNumeric_Click(object sender, EventArgs e)
        {
            UpdateViewX();
        }

        private void YMinNumeric_Click(object sender, EventArgs e)
        {
        }

        private void YmaxNumeric_Click(object sender, EventArgs e)
        {
        }

        private void XMinNumeric_ValueChanged(object sender, EventArgs e)
        {
            UpdateViewX();
        }

        private void XMaxNumeric_ValueChanged(object sender, EventArgs e)
        {
            UpdateViewX();
        }

        private void YMinNumeric_ValueChanged(object sender, EventArgs e)
        {
        }

        private void YmaxNumeric_ValueChanged(object sender, EventArgs e)
        {
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// The designer's 0 to 100 ranges and zero values for the X fields are replaced by InitX
        /// when the second constructor is used.
        /// </summary>
        private void InitializeComponent()
        {
            this.lmsFrameLabelXAxis = new RALVONOFrameLabel();
            this.lmsLabel1 = new LMSLabel();
            this.CheckBoxXAuto = new LMSCheckBox();
            this.XMaxNumeric = new LMSNumericUpDown();
            this.XMinNumeric = new LMSNumericUpDown();
            this.LabelUnitXmin = new LMSLabel();
            this.LabelUnitXmax = new LMSLabel();
            this.LabelXMax = new LMSLabel();
            this.LabelXMin = new LMSLabel();
            this.lmsFrameLabelYAxis = new RALVONOFrameLabel();
            this.lmsLabel2 = new LMSLabel();
            this.CheckBoxYAuto = new LMSCheckBox();
            this.YMinNumeric = new LMSNumericUpDown();
            this.YmaxNumeric = new LMSNumericUpDown();
            this.LabelUnitYMin = new LMSLabel();
            this.LabelUnitYMax = new LMSLabel();
            this.LabelYMax = new LMSLabel();
            this.LabelYmin = new LMSLabel();
            this.ButtonApply = new LMSButton();
            this.ButtonCancel = new LMSButton();
            this.lmsFrameLabelXAxis.SuspendLayout();
            this.lmsFrameLabelYAxis.SuspendLayout();
            this.SuspendLayout();
            // 
            // lmsFrameLabelXAxis
            // 
            this.lmsFrameLabelXAxis.Controls.Add(this.lmsLabel1);
            this.lmsFrameLabelXAxis.Controls.Add(this.CheckBoxXAuto);
            this.lmsFrameLabelXAxis.Controls.Add(this.XMaxNumeric);
            this.lmsFrameLabelXAxis.Controls.Add(this.XMinNumeric);
            this.lmsFrameLabelXAxis.Controls.Add(this.LabelUnitXmin);
            this.lmsFrameLabelXAxis.Controls.Add(this.LabelUnitXmax);
            this.lmsFrameLabelXAxis.Controls.Add(this.LabelXMax);
            this.lmsFrameLabelXAxis.Controls.Add(this.LabelXMin);
            this.lmsFrameLabelXAxis.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsFrameLabelXAxis.RALVONOContextMenu = null;
            this.lmsFrameLabelXAxis.Location = new System.Drawing.Point(10, 30);
            this.lmsFrameLabelXAxis.Name = "lmsFrameLabelXAxis";
            this.lmsFrameLabelXAxis.Size = new System.Drawing.Size(244, 143);
            this.lmsFrameLabelXAxis.TabIndex = 0;
            this.lmsFrameLabelXAxis.Text = "X Axis Scaling";
            // 
            // lmsLabel1
            // 
            this.lmsLabel1.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsLabel1.LMSContextMenu = null;
            this.lmsLabel1.Location = new System.Drawing.Point(135, 111);
            this.lmsLabel1.Name = "lmsLabel1";
            this.lmsLabel1.Size = new System.Drawing.Size(65, 23);
            this.lmsLabel1.TabIndex = 7;
            this.lmsLabel1.Text = "Auto Scaling";
            this.lmsLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // CheckBoxXAuto
            // 
            this.CheckBoxXAuto.BackColor = System.Drawing.SystemColors.Control;
            this.CheckBoxXAuto.Font = new System.Drawing.Font("UniversCond", 8F);
            this.CheckBoxXAuto.ForeColor = System.Drawing.Color.Black;
            this.CheckBoxXAuto.LMSContextMenu = null;
            this.CheckBoxXAuto.Location = new System.Drawing.Point(198, 111);
            this.CheckBoxXAuto.Name = "CheckBoxXAuto";
            this.CheckBoxXAuto.Size = new System.Drawing.Size(35, 21);
            this.CheckBoxXAuto.TabIndex = 6;
            this.CheckBoxXAuto.UseVisualStyleBackColor = false;
            this.CheckBoxXAuto.CheckedChanged += new System.EventHandler(this.CheckBoxXAuto_CheckedChanged);
            // 
            // XMaxNumeric
            // 
            this.XMaxNumeric.DecimalPlaces = 0;
            this.XMaxNumeric.Hexadecimal = false;
            this.XMaxNumeric.Increment = new decimal(new int[] { 1, 0, 0, 0 });
            this.XMaxNumeric.InterceptArrowKeys = false;
            this.XMaxNumeric.LMSContextMenu = null;
            this.XMaxNumeric.Location = new System.Drawing.Point(55, 60);
            this.XMaxNumeric.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
            this.XMaxNumeric.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.XMaxNumeric.Name = "XMaxNumeric";
            this.XMaxNumeric.ReadOnly = false;
            this.XMaxNumeric.Size = new System.Drawing.Size(128, 23);
            this.XMaxNumeric.TabIndex = 5;
            this.XMaxNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.XMaxNumeric.ThousandsSeparator = false;
            this.XMaxNumeric.Value = new decimal(new int[] { 0, 0, 0, 0 });
            this.XMaxNumeric.ValueWithoutEvent = new decimal(new int[] { 0, 0, 0, 0 });
            this.XMaxNumeric.Click += new System.EventHandler(this.XMaxNumeric_Click);
            this.XMaxNumeric.ValueChanged += new System.EventHandler(this.XMaxNumeric_ValueChanged);
            // 
            // XMinNumeric
            // 
            this.XMinNumeric.DecimalPlaces = 0;
            this.XMinNumeric.Hexadecimal = false;
            this.XMinNumeric.Increment = new decimal(new int[] { 1, 0, 0, 0 });
            this.XMinNumeric.InterceptArrowKeys = false;
            this.XMinNumeric.LMSContextMenu = null;
            this.XMinNumeric.Location = new System.Drawing.Point(55, 31);
            this.XMinNumeric.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
            this.XMinNumeric.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.XMinNumeric.Name = "XMinNumeric";
            this.XMinNumeric.ReadOnly = false;
            this.XMinNumeric.Size = new System.Drawing.Size(128, 23);
            this.XMinNumeric.TabIndex = 4;
            this.XMinNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.XMinNumeric.ThousandsSeparator = false;
            this.XMinNumeric.Value = new decimal(new int[] { 0, 0, 0, 0 });
            this.XMinNumeric.ValueWithoutEvent = new decimal(new int[] { 0, 0, 0, 0 });
            this.XMinNumeric.Click += new System.EventHandler(this.XMinNumeric_Click);
            this.XMinNumeric.ValueChanged += new System.EventHandler(this.XMinNumeric_ValueChanged);
            // 
            // LabelUnitXmin
            // 
            this.LabelUnitXmin.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelUnitXmin.LMSContextMenu = null;
            this.LabelUnitXmin.Location = new System.Drawing.Point(189, 32);
            this.LabelUnitXmin.Name = "LabelUnitXmin";
            this.LabelUnitXmin.Size = new System.Drawing.Size(22, 21);
            this.LabelUnitXmin.TabIndex = 3;
            this.LabelUnitXmin.Text = "m";
            this.LabelUnitXmin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LabelUnitXmax
            // 
            this.LabelUnitXmax.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelUnitXmax.LMSContextMenu = null;
            this.LabelUnitXmax.Location = new System.Drawing.Point(189, 62);
            this.LabelUnitXmax.Name = "LabelUnitXmax";
            this.LabelUnitXmax.Size = new System.Drawing.Size(22, 18);
            this.LabelUnitXmax.TabIndex = 2;
            this.LabelUnitXmax.Text = "m";
            this.LabelUnitXmax.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LabelXMax
            // 
            this.LabelXMax.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelXMax.LMSContextMenu = null;
            this.LabelXMax.Location = new System.Drawing.Point(14, 60);
            this.LabelXMax.Name = "LabelXMax";
            this.LabelXMax.Size = new System.Drawing.Size(43, 23);
            this.LabelXMax.TabIndex = 1;
            this.LabelXMax.Text = "X-Max";
            this.LabelXMax.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LabelXMin
            // 
            this.LabelXMin.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelXMin.LMSContextMenu = null;
            this.LabelXMin.Location = new System.Drawing.Point(14, 31);
            this.LabelXMin.Name = "LabelXMin";
            this.LabelXMin.Size = new System.Drawing.Size(43, 22);
            this.LabelXMin.TabIndex = 0;
            this.LabelXMin.Text = "X-Min";
            this.LabelXMin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lmsFrameLabelYAxis
            // 
            this.lmsFrameLabelYAxis.Controls.Add(this.lmsLabel2);
            this.lmsFrameLabelYAxis.Controls.Add(this.CheckBoxYAuto);
            this.lmsFrameLabelYAxis.Controls.Add(this.YMinNumeric);
            this.lmsFrameLabelYAxis.Controls.Add(this.YmaxNumeric);
            this.lmsFrameLabelYAxis.Controls.Add(this.LabelUnitYMin);
            this.lmsFrameLabelYAxis.Controls.Add(this.LabelUnitYMax);
            this.lmsFrameLabelYAxis.Controls.Add(this.LabelYMax);
            this.lmsFrameLabelYAxis.Controls.Add(this.LabelYmin);
            this.lmsFrameLabelYAxis.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsFrameLabelYAxis.RALVONOContextMenu = null;
            this.lmsFrameLabelYAxis.Location = new System.Drawing.Point(10, 179);
            this.lmsFrameLabelYAxis.Name = "lmsFrameLabelYAxis";
            this.lmsFrameLabelYAxis.Size = new System.Drawing.Size(244, 143);
            this.lmsFrameLabelYAxis.TabIndex = 1;
            this.lmsFrameLabelYAxis.Text = "Y Axis Scaling";
            // 
            // lmsLabel2
            // 
            this.lmsLabel2.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsLabel2.LMSContextMenu = null;
            this.lmsLabel2.Location = new System.Drawing.Point(135, 110);
            this.lmsLabel2.Name = "lmsLabel2";
            this.lmsLabel2.Size = new System.Drawing.Size(65, 23);
            this.lmsLabel2.TabIndex = 9;
            this.lmsLabel2.Text = "Auto Scaling";
            this.lmsLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // CheckBoxYAuto
            // 
            this.CheckBoxYAuto.BackColor = System.Drawing.SystemColors.Control;
            this.CheckBoxYAuto.Font = new System.Drawing.Font("UniversCond", 8F);
            this.CheckBoxYAuto.ForeColor = System.Drawing.Color.Black;
            this.CheckBoxYAuto.LMSContextMenu = null;
            this.CheckBoxYAuto.Location = new System.Drawing.Point(198, 110);
            this.CheckBoxYAuto.Name = "CheckBoxYAuto";
            this.CheckBoxYAuto.Size = new System.Drawing.Size(35, 21);
            this.CheckBoxYAuto.TabIndex = 8;
            this.CheckBoxYAuto.UseVisualStyleBackColor = false;
            this.CheckBoxYAuto.CheckedChanged += new System.EventHandler(this.CheckBoxYAuto_CheckedChanged);
            // 
            // YMinNumeric
            // 
            this.YMinNumeric.DecimalPlaces = 0;
            this.YMinNumeric.Hexadecimal = false;
            this.YMinNumeric.Increment = new decimal(new int[] { 1, 0, 0, 0 });
            this.YMinNumeric.InterceptArrowKeys = false;
            this.YMinNumeric.LMSContextMenu = null;
            this.YMinNumeric.Location = new System.Drawing.Point(55, 22);
            this.YMinNumeric.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
            this.YMinNumeric.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.YMinNumeric.Name = "YMinNumeric";
            this.YMinNumeric.ReadOnly = false;
            this.YMinNumeric.Size = new System.Drawing.Size(128, 23);
            this.YMinNumeric.TabIndex = 6;
            this.YMinNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.YMinNumeric.ThousandsSeparator = false;
            this.YMinNumeric.Value = new decimal(new int[] { 0, 0, 0, 0 });
            this.YMinNumeric.ValueWithoutEvent = new decimal(new int[] { 0, 0, 0, 0 });
            this.YMinNumeric.Click += new System.EventHandler(this.YMinNumeric_Click);
            this.YMinNumeric.ValueChanged += new System.EventHandler(this.YMinNumeric_ValueChanged);
            // 
            // YmaxNumeric
            // 
            this.YmaxNumeric.DecimalPlaces = 0;
            this.YmaxNumeric.Hexadecimal = false;
            this.YmaxNumeric.Increment = new decimal(new int[] { 1, 0, 0, 0 });
            this.YmaxNumeric.InterceptArrowKeys = false;
            this.YmaxNumeric.LMSContextMenu = null;
            this.YmaxNumeric.Location = new System.Drawing.Point(55, 51);
            this.YmaxNumeric.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
            this.YmaxNumeric.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.YmaxNumeric.Name = "YmaxNumeric";
            this.YmaxNumeric.ReadOnly = false;
            this.YmaxNumeric.Size = new System.Drawing.Size(128, 23);
            this.YmaxNumeric.TabIndex = 7;
            this.YmaxNumeric.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.YmaxNumeric.ThousandsSeparator = false;
            this.YmaxNumeric.Value = new decimal(new int[] { 0, 0, 0, 0 });
            this.YmaxNumeric.ValueWithoutEvent = new decimal(new int[] { 0, 0, 0, 0 });
            this.YmaxNumeric.Click += new System.EventHandler(this.YmaxNumeric_Click);
            this.YmaxNumeric.ValueChanged += new System.EventHandler(this.YmaxNumeric_ValueChanged);
            // 
            // LabelUnitYMin
            // 
            this.LabelUnitYMin.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelUnitYMin.LMSContextMenu = null;
            this.LabelUnitYMin.Location = new System.Drawing.Point(189, 26);
            this.LabelUnitYMin.Name = "LabelUnitYMin";
            this.LabelUnitYMin.Size = new System.Drawing.Size(22, 19);
            this.LabelUnitYMin.TabIndex = 7;
            this.LabelUnitYMin.Text = "m";
            this.LabelUnitYMin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LabelUnitYMax
            // 
            this.LabelUnitYMax.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelUnitYMax.LMSContextMenu = null;
            this.LabelUnitYMax.Location = new System.Drawing.Point(189, 53);
            this.LabelUnitYMax.Name = "LabelUnitYMax";
            this.LabelUnitYMax.Size = new System.Drawing.Size(22, 18);
            this.LabelUnitYMax.TabIndex = 6;
            this.LabelUnitYMax.Text = "m";
            this.LabelUnitYMax.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LabelYMax
            // 
            this.LabelYMax.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelYMax.LMSContextMenu = null;
            this.LabelYMax.Location = new System.Drawing.Point(14, 51);
            this.LabelYMax.Name = "LabelYMax";
            this.LabelYMax.Size = new System.Drawing.Size(43, 23);
            this.LabelYMax.TabIndex = 5;
            this.LabelYMax.Text = "Y-Max";
            this.LabelYMax.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LabelYmin
            // 
            this.LabelYmin.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelYmin.LMSContextMenu = null;
            this.LabelYmin.Location = new System.Drawing.Point(14, 26);
            this.LabelYmin.Name = "LabelYmin";
            this.LabelYmin.Size = new System.Drawing.Size(43, 19);
            this.LabelYmin.TabIndex = 4;
            this.LabelYmin.Text = "Y-Min";
            this.LabelYmin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ButtonApply
            // 
            this.ButtonApply.BackColor = System.Drawing.SystemColors.Control;
            this.ButtonApply.CornerType = RoundedCorner.BottomRight;
            this.ButtonApply.FixAlignment = true;
            this.ButtonApply.FixButtonSize = ButtonSize.Small;
            this.ButtonApply.Font = new System.Drawing.Font("UniversCond", 8F);
            this.ButtonApply.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.ButtonApply.LMSContextMenu = null;
            this.ButtonApply.Location = new System.Drawing.Point(180, 328);
            this.ButtonApply.Name = "ButtonApply";
            this.ButtonApply.SecondTextLine = "";
            this.ButtonApply.Size = new System.Drawing.Size(74, 25);
            this.ButtonApply.TabIndex = 8;
            this.ButtonApply.Text = "Apply";
            this.ButtonApply.UseVisualStyleBackColor = false;
            this.ButtonApply.Valid = false;
            this.ButtonApply.Click += new System.EventHandler(this.ButtonApply_Click);
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.BackColor = System.Drawing.SystemColors.Control;
            this.ButtonCancel.CornerType = RoundedCorner.BottomRight;
            this.ButtonCancel.FixAlignment = true;
            this.ButtonCancel.FixButtonSize = ButtonSize.Small;
            this.ButtonCancel.Font = new System.Drawing.Font("UniversCond", 8F);
            this.ButtonCancel.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.ButtonCancel.LMSContextMenu = null;
            this.ButtonCancel.Location = new System.Drawing.Point(100, 328);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.SecondTextLine = "";
            this.ButtonCancel.Size = new System.Drawing.Size(74, 25);
            this.ButtonCancel.TabIndex = 9;
            this.ButtonCancel.Text = "Cancel";
            this.ButtonCancel.UseVisualStyleBackColor = false;
            this.ButtonCancel.Valid = false;
            this.ButtonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
            // 
            // QuantifyChartScaling
            // 
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.ButtonApply);
            this.Controls.Add(this.lmsFrameLabelYAxis);
            this.Controls.Add(this.lmsFrameLabelXAxis);
            this.Name = "QuantifyChartScaling";
            this.Size = new System.Drawing.Size(269, 371);
            this.lmsFrameLabelXAxis.ResumeLayout(false);
            this.lmsFrameLabelYAxis.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
