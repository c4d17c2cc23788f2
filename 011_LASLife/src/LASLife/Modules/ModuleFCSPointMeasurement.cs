/*
 * Lets the user edit FCS point-measurement parameters that live in server state nodes: pre-bleach,
 * measurement duration, interval, repetitions, base name, run and comment. It also shows the point
 * count of one ROI set. The constructor registers an observer on those nodes and on the ROI set,
 * then builds the controls, whose initial text is read straight from the nodes. When a node
 * changes, the observer's update event copies the new value back into its text box. Each submit
 * handler parses and checks the typed text, writes the node, calls the observer's Update, and
 * restores the previous value on failure. UpdateIntervalDuration keeps the interval at least
 * pre-bleach plus measurement duration, and exactly that sum while Minimize is checked.
 */
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.GUI;
using CommonDataStructures.ROIs;
using System.Diagnostics;
using SoftwarePatterns;
using HWServerConnection;

using System;

namespace LASLife.Modules
{
    /// <summary>
    /// Desription of the measurement of FCS with Oblavio HW
    /// </summary>
    public class ModuleFCSPointMeasurement : LMSControlPanel
    {
        /// <summary>
        /// Labels and text boxes below are created, placed and wired in InitializeComponent; each
        /// editable text box mirrors one server state node.
        /// </summary>
        private LMSLabel LabelPreBleach;
        private LMSLabel LabelDuration;
        private LMSLabel LabelPointRep;
        private LMSLabel LabelIntervalRep;
        private RALVONOTextBox TextBoxPreBleachCount;
        private RALVONOTextBox TextBoxDuration;
        private RALVONOTextBox TextBoxPointRepitition;
        private RALVONOTextBox TextBoxIntervalRepitition;
        private LMSLabel LabelUnitDuration;
        private LMSLabel lmsLabel6;
        private LMSLabel LabelUnitInterval;
        private LMSLabel LabelUnitPreBleach;
        /// <summary>
        /// The "Minimize" check box; UpdateIntervalDuration reads its Checked state, so it must
        /// exist before any submit handler runs.
        /// </summary>
        private LMSCheckBox lmsCheckBox1;
        private LMSLabel LabelPointCount;
        /// <summary>
        /// Display only: disabled in InitializeComponent and refreshed from the ROI set's Count.
        /// </summary>
        private RALVONOTextBox TextBoxDefinedPointCount;
        private LMSLabel LabelName;
        private RALVONOTextBox TextBoxBaseName;
        private LMSLabel LabelRun;
        private RALVONOTextBox TextBoxRun;
        /// <summary>
        /// Receives change notifications for every entry registered in the constructor; disposed
        /// and set to null in Dispose.
        /// </summary>
        private SoftwarePatterns.IObserver m_Observer;
        private LMSLabel LabelComment;
        private RALVONOTextBox TextBoxComment;

        /// <summary>
        /// Fetched once in the constructor; its Count feeds TextBoxDefinedPointCount and its
        /// SubjectEntry is observed for changes.
        /// </summary>
        private ROISet m_bleachROISet;

        public ModuleFCSPointMeasurement()
        {
            LinkHelp("DLG_smd_fcs_measurement_definition_of_point_measurement.html");
            // The update handler is attached before any entry is registered, so every registered
            // change reaches m_Observer_UpdateEvent.
            m_Observer = SubjectManager.CreateObserver("ModuleFCSPointMeasurement");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(m_Observer_UpdateEvent);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IsRunning);

            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.RunCount);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.BaseNameMeasurement);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.Comment);

            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.MesurementDuration);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.PreBleachDuration);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IntervalDuration);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.RepetitionsOnPoint);

            // Must be assigned before InitializeComponent, which reads m_bleachROISet.Count for
            // the initial point count; moving it later would throw a NullReferenceException.
            m_bleachROISet = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_FCSBeamparkROIScan);
            m_Observer.Register(m_bleachROISet.SubjectEntry);


            // InitializeComponent fills each box from the current node values, so the panel is
            // correct from the start without waiting for an update event.
            InitializeComponent();
            InitModule();
        }

        protected override void Dispose(bool disposing)
        {
            // The null check together with the reset to null means a second Dispose call does not
            // dispose the observer twice.
            if (m_Observer != null)
            {
                m_Observer.Dispose();
                m_Observer = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each registered entry is tested separately, so one event can refresh several boxes;
        /// boxes whose entry did not change keep their text, including unsubmitted edits.
        /// </summary>
        private void m_Observer_UpdateEvent(object source, EventArgs e)
        {
            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.RunCount))
            {
                TextBoxRun.Text = Convert.ToString(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.RunCount.Value);
            }

            // The point count is taken from the ROI set itself, not from a server node.
            if (m_Observer.HasEntryChanged(m_bleachROISet.SubjectEntry))
            {
                TextBoxDefinedPointCount.Text = Convert.ToString(m_bleachROISet.Count);
            }

            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.BaseNameMeasurement))
            {
                TextBoxBaseName.Text = Convert.ToString(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.BaseNameMeasurement.Value);
            }

            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.Comment))
            {
                TextBoxComment.Text = Convert.ToString(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.Comment.Value);
            }

            // Durations are formatted with the current culture, the same culture the submit
            // handlers parse with, so a value such as 1.5 round-trips under both dot and comma
            // decimal separators.
            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.MesurementDuration))
            {
                double d = HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.MesurementDuration.Value;
                TextBoxDuration.Text = Convert.ToString(d, System.Globalization.CultureInfo.CurrentCulture);
            }
            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.PreBleachDuration))
            {
                double d = HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.PreBleachDuration.Value;
                TextBoxPreBleachCount.Text = Convert.ToString(d, System.Globalization.CultureInfo.CurrentCulture);
            }
            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IntervalDuration))
            {
                double d = HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IntervalDuration.Value;
                TextBoxIntervalRepitition.Text = Convert.ToString(d, System.Globalization.CultureInfo.CurrentCulture);
            }
            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.RepetitionsOnPoint))
            {
                TextBoxPointRepitition.Text = Convert.ToString(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.RepetitionsOnPoint.Value);
            }
        }

        /// <summary>
        /// Sets the title of the module.
        /// </summary>
        private void InitModule()
        {
        	// Sets the title shown on the panel; runs after InitializeComponent.
        	this.Text = "Definition of point measurement";
        }

        /// <summary>
        /// Besides layout, this reads the current node values into the text boxes and wires every
        /// TextSubmitted handler; the base-name box also gets the key-press filter.
        /// </summary>
        private void InitializeComponent()
        {
            this.LabelPreBleach = new VelmeTro.GUI.LMSLabel();
            this.LabelDuration = new VelmeTro.GUI.LMSLabel();
            this.LabelPointRep = new VelmeTro.GUI.LMSLabel();
            this.LabelIntervalRep = new VelmeTro.GUI.LMSLabel();
            this.TextBoxPreBleachCount = new VelmeTro.GUI.RALVONOTextBox();
            this.TextBoxDuration = new VelmeTro.GUI.RALVONOTextBox();
            this.TextBoxPointRepitition = new VelmeTro.GUI.RALVONOTextBox();
            this.TextBoxIntervalRepitition = new VelmeTro.GUI.RALVONOTextBox();
            this.LabelUnitDuration = new VelmeTro.GUI.LMSLabel();
            this.lmsLabel6 = new VelmeTro.GUI.LMSLabel();
            this.LabelUnitInterval = new VelmeTro.GUI.LMSLabel();
            this.LabelUnitPreBleach = new VelmeTro.GUI.LMSLabel();
            this.lmsCheckBox1 = new VelmeTro.GUI.LMSCheckBox();
            this.LabelPointCount = new VelmeTro.GUI.LMSLabel();
            this.TextBoxDefinedPointCount = new VelmeTro.GUI.RALVONOTextBox();
            this.LabelName = new VelmeTro.GUI.LMSLabel();
            this.TextBoxBaseName = new VelmeTro.GUI.RALVONOTextBox();
            this.LabelRun = new VelmeTro.GUI.LMSLabel();
            this.TextBoxRun = new VelmeTro.GUI.RALVONOTextBox();
            this.LabelComment = new VelmeTro.GUI.LMSLabel();
            this.TextBoxComment = new VelmeTro.GUI.RALVONOTextBox();
            
            
            ((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).BeginInit();
            this.SuspendLayout();
            // 
            // CloseBtnBox
            // 
            this.CloseBtnBox.Location = new System.Drawing.Point(279, 5);
            // 
            // LabelPreBleach
            // 
            this.LabelPreBleach.AutoSize = true;
            this.LabelPreBleach.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelPreBleach.LMSContextMenu = null;
            this.LabelPreBleach.Location = new System.Drawing.Point(5, 30);
            this.LabelPreBleach.Name = "LabelPreBleach";
            this.LabelPreBleach.Size = new System.Drawing.Size(60, 13);
            this.LabelPreBleach.TabIndex = 0;
            this.LabelPreBleach.Text = "Pre-Bleach";
            // 
            // LabelDuration
            // 
            this.LabelDuration.AutoSize = true;
            this.LabelDuration.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelDuration.LMSContextMenu = null;
            this.LabelDuration.Location = new System.Drawing.Point(5, 56);
            this.LabelDuration.Name = "LabelDuration";
            this.LabelDuration.Size = new System.Drawing.Size(114, 13);
            this.LabelDuration.TabIndex = 1;
            this.LabelDuration.Text = "Measurement Duration";
            // 
            // LabelPointRep
            // 
            this.LabelPointRep.AutoSize = true;
            this.LabelPointRep.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelPointRep.LMSContextMenu = null;
            this.LabelPointRep.Location = new System.Drawing.Point(5, 85);
            this.LabelPointRep.Name = "LabelPointRep";
            this.LabelPointRep.Size = new System.Drawing.Size(85, 13);
            this.LabelPointRep.TabIndex = 2;
            this.LabelPointRep.Text = "Repetition at point";
            // 
            // LabelIntervalRep
            // 
            this.LabelIntervalRep.AutoSize = true;
            this.LabelIntervalRep.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelIntervalRep.LMSContextMenu = null;
            this.LabelIntervalRep.Location = new System.Drawing.Point(5, 111);
            this.LabelIntervalRep.Name = "LabelIntervalRep";
            this.LabelIntervalRep.Size = new System.Drawing.Size(85, 13);
            this.LabelIntervalRep.TabIndex = 3;
            this.LabelIntervalRep.Text = "Repetition interval";
            // 
            // TextBoxPreBleachCount
            // 
            this.TextBoxPreBleachCount.AutoSubmit = false;
            this.TextBoxPreBleachCount.BackColor = System.Drawing.Color.White;
            this.TextBoxPreBleachCount.Border = true;
            this.TextBoxPreBleachCount.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.TextBoxPreBleachCount.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.TextBoxPreBleachCount.ColorSignalIfSubmitted = true;
            this.TextBoxPreBleachCount.Font = new System.Drawing.Font("Arial", 8F);
            this.TextBoxPreBleachCount.ForeColor = System.Drawing.Color.Black;
            this.TextBoxPreBleachCount.LMSContextMenu = null;
            this.TextBoxPreBleachCount.Location = new System.Drawing.Point(132, 30);
            this.TextBoxPreBleachCount.Name = "TextBoxPreBleachCount";
            this.TextBoxPreBleachCount.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.TextBoxPreBleachCount.SignalInterval = 100;
            this.TextBoxPreBleachCount.Size = new System.Drawing.Size(48, 20);
            this.TextBoxPreBleachCount.SubmitInterval = 2000;
            this.TextBoxPreBleachCount.TabIndex = 4;
            this.TextBoxPreBleachCount.Text = System.Convert.ToString(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.PreBleachDuration.Value, System.Globalization.CultureInfo.CurrentCulture);
            this.TextBoxPreBleachCount.TextSubmitted += new System.EventHandler(this.TextBoxPreBleachCount_TextSubmitted);
            // 
            // TextBoxDuration
            // 
            this.TextBoxDuration.AutoSubmit = false;
            this.TextBoxDuration.BackColor = System.Drawing.Color.White;
            this.TextBoxDuration.Border = true;
            this.TextBoxDuration.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.TextBoxDuration.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.TextBoxDuration.ColorSignalIfSubmitted = true;
            this.TextBoxDuration.Font = new System.Drawing.Font("Arial", 8F);
            this.TextBoxDuration.ForeColor = System.Drawing.Color.Black;
            this.TextBoxDuration.LMSContextMenu = null;
            this.TextBoxDuration.Location = new System.Drawing.Point(132, 56);
            this.TextBoxDuration.Name = "TextBoxDuration";
            this.TextBoxDuration.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.TextBoxDuration.SignalInterval = 100;
            this.TextBoxDuration.Size = new System.Drawing.Size(48, 20);
            this.TextBoxDuration.SubmitInterval = 2000;
            this.TextBoxDuration.TabIndex = 5;
            this.TextBoxDuration.Text = System.Convert.ToString(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.MesurementDuration.Value, System.Globalization.CultureInfo.CurrentCulture);
            this.TextBoxDuration.TextSubmitted += new System.EventHandler(this.TextBoxDuration_TextSubmitted);
            // 
            // TextBoxPointRepitition
            // 
            this.TextBoxPointRepitition.AutoSubmit = false;
            this.TextBoxPointRepitition.BackColor = System.Drawing.Color.White;
            this.TextBoxPointRepitition.Border = true;
            this.TextBoxPointRepitition.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.TextBoxPointRepitition.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.TextBoxPointRepitition.ColorSignalIfSubmitted = true;
            this.TextBoxPointRepitition.Font = new System.Drawing.Font("Arial", 8F);
            this.TextBoxPointRepitition.ForeColor = System.Drawing.Color.Black;
            this.TextBoxPointRepitition.LMSContextMenu = null;
            this.TextBoxPointRepitition.Location = new System.Drawing.Point(132, 85);
            this.TextBoxPointRepitition.Name = "TextBoxPointRepitition";
            this.TextBoxPointRepitition.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.TextBoxPointRepitition.SignalInterval = 100;
            this.TextBoxPointRepitition.Size = new System.Drawing.Size(48, 20);
            this.TextBoxPointRepitition.SubmitInterval = 2000;
            this.TextBoxPointRepitition.TabIndex = 6;
            this.TextBoxPointRepitition.Text = Convert.ToString(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.RepetitionsOnPoint.Value);
            this.TextBoxPointRepitition.TextSubmitted += new System.EventHandler(this.TextBoxPointRepitition_TextSubmitted);
            // 
            // TextBoxIntervalRepitition
            // 
            this.TextBoxIntervalRepitition.AutoSubmit = false;
            this.TextBoxIntervalRepitition.BackColor = System.Drawing.Color.White;
            this.TextBoxIntervalRepitition.Border = true;
            this.TextBoxIntervalRepitition.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.TextBoxIntervalRepitition.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.TextBoxIntervalRepitition.ColorSignalIfSubmitted = true;
            this.TextBoxIntervalRepitition.Font = new System.Drawing.Font("Arial", 8F);
            this.TextBoxIntervalRepitition.ForeColor = System.Drawing.Color.Black;
            this.TextBoxIntervalRepitition.LMSContextMenu = null;
            this.TextBoxIntervalRepitition.Location = new System.Drawing.Point(132, 111);
            this.TextBoxIntervalRepitition.Name = "TextBoxIntervalRepitition";
            this.TextBoxIntervalRepitition.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.TextBoxIntervalRepitition.SignalInterval = 100;
            this.TextBoxIntervalRepitition.Size = new System.Drawing.Size(48, 20);
            this.TextBoxIntervalRepitition.SubmitInterval = 2000;
            this.TextBoxIntervalRepitition.TabIndex = 7;
            this.TextBoxIntervalRepitition.Text = System.Convert.ToString(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IntervalDuration.Value, System.Globalization.CultureInfo.CurrentCulture);
            this.TextBoxIntervalRepitition.TextSubmitted += new System.EventHandler(this.TextBoxIntervalRepitition_TextSubmitted);
            // 
            // LabelUnitDuration
            // 
            this.LabelUnitDuration.AutoSize = true;
            this.LabelUnitDuration.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelUnitDuration.LMSContextMenu = null;
            this.LabelUnitDuration.Location = new System.Drawing.Point(186, 59);
            this.LabelUnitDuration.Name = "LabelUnitDuration";
            this.LabelUnitDuration.Size = new System.Drawing.Size(12, 13);
            this.LabelUnitDuration.TabIndex = 8;
            this.LabelUnitDuration.Text = "s";
            // 
            // lmsLabel6
            // 
            this.lmsLabel6.AutoSize = true;
            this.lmsLabel6.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsLabel6.LMSContextMenu = null;
            this.lmsLabel6.Location = new System.Drawing.Point(186, 88);
            this.lmsLabel6.Name = "lmsLabel6";
            this.lmsLabel6.Size = new System.Drawing.Size(0, 13);
            this.lmsLabel6.TabIndex = 9;
            // 
            // LabelUnitInterval
            // 
            this.LabelUnitInterval.AutoSize = true;
            this.LabelUnitInterval.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelUnitInterval.LMSContextMenu = null;
            this.LabelUnitInterval.Location = new System.Drawing.Point(186, 114);
            this.LabelUnitInterval.Name = "LabelUnitInterval";
            this.LabelUnitInterval.Size = new System.Drawing.Size(12, 13);
            this.LabelUnitInterval.TabIndex = 10;
            this.LabelUnitInterval.Text = "s";
            // 
            // LabelUnitPreBleach
            // 
            this.LabelUnitPreBleach.AutoSize = true;
            this.LabelUnitPreBleach.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelUnitPreBleach.LMSContextMenu = null;
            this.LabelUnitPreBleach.Location = new System.Drawing.Point(186, 33);
            this.LabelUnitPreBleach.Name = "LabelUnitPreBleach";
            this.LabelUnitPreBleach.Size = new System.Drawing.Size(12, 13);
            this.LabelUnitPreBleach.TabIndex = 11;
            this.LabelUnitPreBleach.Text = "s";
            // 
            // lmsCheckBox1
            // 
            this.lmsCheckBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.lmsCheckBox1.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsCheckBox1.ForeColor = System.Drawing.Color.Black;
            this.lmsCheckBox1.LMSContextMenu = null;
            this.lmsCheckBox1.Location = new System.Drawing.Point(5, 137);
            this.lmsCheckBox1.Name = "lmsCheckBox1";
            this.lmsCheckBox1.Size = new System.Drawing.Size(104, 21);
            this.lmsCheckBox1.TabIndex = 12;
            this.lmsCheckBox1.Text = "Minimize";
            this.lmsCheckBox1.UseVisualStyleBackColor = false;
            this.lmsCheckBox1.CheckedChanged += new System.EventHandler(this.lmsCheckBox1_CheckedChanged);
            // 
            // LabelPointCount
            // 
            this.LabelPointCount.AutoSize = true;
            this.LabelPointCount.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelPointCount.LMSContextMenu = null;
            this.LabelPointCount.Location = new System.Drawing.Point(5, 173);
            this.LabelPointCount.Name = "LabelPointCount";
            this.LabelPointCount.Size = new System.Drawing.Size(122, 13);
            this.LabelPointCount.TabIndex = 13;
            this.LabelPointCount.Text = "Number of defined points";
            // 
            // TextBoxDefinedPointCount
            // 
            this.TextBoxDefinedPointCount.AutoSubmit = false;
            this.TextBoxDefinedPointCount.BackColor = System.Drawing.Color.White;
            this.TextBoxDefinedPointCount.Border = true;
            this.TextBoxDefinedPointCount.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.TextBoxDefinedPointCount.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.TextBoxDefinedPointCount.ColorSignalIfSubmitted = true;
            this.TextBoxDefinedPointCount.Font = new System.Drawing.Font("Arial", 8F);
            this.TextBoxDefinedPointCount.ForeColor = System.Drawing.Color.Black;
            this.TextBoxDefinedPointCount.LMSContextMenu = null;
            this.TextBoxDefinedPointCount.Location = new System.Drawing.Point(132, 173);
            this.TextBoxDefinedPointCount.Name = "TextBoxDefinedPointCount";
            this.TextBoxDefinedPointCount.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.TextBoxDefinedPointCount.SignalInterval = 100;
            this.TextBoxDefinedPointCount.Size = new System.Drawing.Size(48, 20);
            this.TextBoxDefinedPointCount.SubmitInterval = 2000;
            this.TextBoxDefinedPointCount.TabIndex = 14;
            this.TextBoxDefinedPointCount.Text = Convert.ToString(this.m_bleachROISet.Count);
            TextBoxDefinedPointCount.Enabled = false;
            // 
            // LabelName
            // 
            this.LabelName.AutoSize = true;
            this.LabelName.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelName.LMSContextMenu = null;
            this.LabelName.Location = new System.Drawing.Point(5, 199);
            this.LabelName.Name = "LabelName";
            this.LabelName.Size = new System.Drawing.Size(59, 13);
            this.LabelName.TabIndex = 15;
            this.LabelName.Text = "Base name";
            // 
            // TextBoxBaseName
            // 
            this.TextBoxBaseName.AutoSubmit = false;
            this.TextBoxBaseName.BackColor = System.Drawing.Color.White;
            this.TextBoxBaseName.Border = true;
            this.TextBoxBaseName.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.TextBoxBaseName.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.TextBoxBaseName.ColorSignalIfSubmitted = true;
            this.TextBoxBaseName.Font = new System.Drawing.Font("Arial", 8F);
            this.TextBoxBaseName.ForeColor = System.Drawing.Color.Black;
            this.TextBoxBaseName.LMSContextMenu = null;
            this.TextBoxBaseName.Location = new System.Drawing.Point(132, 199);
            this.TextBoxBaseName.Name = "TextBoxBaseName";
            this.TextBoxBaseName.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.TextBoxBaseName.SignalInterval = 100;
            this.TextBoxBaseName.Size = new System.Drawing.Size(154, 20);
            this.TextBoxBaseName.SubmitInterval = 2000;
            this.TextBoxBaseName.TabIndex = 16;
            this.TextBoxBaseName.Text = HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.BaseNameMeasurement.Value;
            this.TextBoxBaseName.TextSubmitted += new System.EventHandler(this.TextBoxBaseName_TextSubmitted);
            this.TextBoxBaseName.KeyPress +=new KeyPressEventHandler(OnBaseNameKeyPress);

            // 
            // LabelRun
            // 
            this.LabelRun.AutoSize = true;
            this.LabelRun.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelRun.LMSContextMenu = null;
            this.LabelRun.Location = new System.Drawing.Point(5, 225);
            this.LabelRun.Name = "LabelRun";
            this.LabelRun.Size = new System.Drawing.Size(25, 13);
            this.LabelRun.TabIndex = 17;
            this.LabelRun.Text = "Run";
            // 
            // TextBoxRun
            // 
            this.TextBoxRun.AutoSubmit = false;
            this.TextBoxRun.Font = new System.Drawing.Font("Arial", 8F);
            this.TextBoxRun.ForeColor = System.Drawing.Color.Black;
            this.TextBoxRun.LMSContextMenu = null;
            this.TextBoxRun.Location = new System.Drawing.Point(132, 225);
            this.TextBoxRun.Name = "TextBoxRun";
            this.TextBoxRun.ReadOnly = false;
            this.TextBoxRun.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.TextBoxRun.SignalInterval = 100;
            this.TextBoxRun.Size = new System.Drawing.Size(48, 20);
            this.TextBoxRun.SubmitInterval = 2000;
            this.TextBoxRun.TabIndex = 18;
            this.TextBoxRun.Text = HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.RunCount.Value.ToString();
            this.TextBoxRun.Enabled = true;

            this.TextBoxRun.TextSubmitted += new System.EventHandler(this.TextBoxRun_TextSubmitted);

            //
            // LabelComment
            // 
            this.LabelComment.AutoSize = true;
            this.LabelComment.Font = new System.Drawing.Font("UniversCond", 8F);
            this.LabelComment.LMSContextMenu = null;
            this.LabelComment.Location = new System.Drawing.Point(5, 250);
            this.LabelComment.Name = "LabelComment";
            this.LabelComment.Size = new System.Drawing.Size(50, 13);
            this.LabelComment.TabIndex = 19;
            this.LabelComment.Text = "Comment";
            // 
            // TextBoxComment
            // 
            this.TextBoxComment.AutoSubmit = false;
            this.TextBoxComment.BackColor = System.Drawing.Color.White;
            this.TextBoxComment.Border = true;
            this.TextBoxComment.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.TextBoxComment.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.TextBoxComment.ColorSignalIfSubmitted = true;
            this.TextBoxComment.Font = new System.Drawing.Font("Arial", 8F);
            this.TextBoxComment.ForeColor = System.Drawing.Color.Black;
            this.TextBoxComment.LMSContextMenu = null;
            this.TextBoxComment.Location = new System.Drawing.Point(5, 265);
            this.TextBoxComment.Multiline = true;
            this.TextBoxComment.Name = "TextBoxComment";
            this.TextBoxComment.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.TextBoxComment.SignalInterval = 100;
            this.TextBoxComment.Size = new System.Drawing.Size(289, 48);
            this.TextBoxComment.SubmitInterval = 2000;
            this.TextBoxComment.TabIndex = 20;
            this.TextBoxComment.Text = Convert.ToString(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.Comment.Value);
            this.TextBoxComment.TextSubmitted += new System.EventHandler(TextBoxComment_TextSubmitted);
            
            // 
            // ModuleFCSPointMeasurement
            // 
            this.Controls.Add(this.TextBoxComment);
            this.Controls.Add(this.LabelComment);
            this.Controls.Add(this.TextBoxRun);
            this.Controls.Add(this.LabelRun);
            this.Controls.Add(this.TextBoxBaseName);
            this.Controls.Add(this.LabelName);
            this.Controls.Add(this.TextBoxDefinedPointCount);
            this.Controls.Add(this.LabelPointCount);
            this.Controls.Add(this.lmsCheckBox1);
            this.Controls.Add(this.LabelUnitPreBleach);
            this.Controls.Add(this.LabelUnitInterval);
            this.Controls.Add(this.lmsLabel6);
            this.Controls.Add(this.LabelUnitDuration);
            this.Controls.Add(this.TextBoxIntervalRepitition);
            this.Controls.Add(this.TextBoxPointRepitition);
            this.Controls.Add(this.TextBoxDuration);
            this.Controls.Add(this.TextBoxPreBleachCount);
            this.Controls.Add(this.LabelIntervalRep);
            this.Controls.Add(this.LabelPointRep);
            this.Controls.Add(this.LabelDuration);
            this.Controls.Add(this.LabelPreBleach);
            this.ExtendedHeight = 323;
            this.Size = new System.Drawing.Size(300, 323);
            ((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Switches the minimal interval option: disables the interval input and
        /// sets the interval to pre bleach plus measurement duration
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lmsCheckBox1_CheckedChanged(object sender, System.EventArgs e)
        {
            // Checked disables manual interval entry; UpdateIntervalDuration then forces the
            // interval to pre-bleach plus duration. Unchecked, that call only raises the interval
            // if it is below the sum.
            TextBoxIntervalRepitition.Enabled = !lmsCheckBox1.Checked;
            UpdateIntervalDuration();
        }

        /// <summary>
        /// updates measurement duration
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBoxDuration_TextSubmitted(object sender, System.EventArgs e)
        {
            // The old value is read before parsing so both the non-positive branch and the catch
            // block can restore it.
            double oldValue = HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.MesurementDuration.Value;
            try
            {
                // Convert to double and check whether a valid number has been entered
                double d = Convert.ToDouble(TextBoxDuration.Text, System.Globalization.CultureInfo.CurrentCulture);
                // Zero or negative input is replaced by the old value with no message, unlike a
                // parse failure; for example, entering 0 while the node holds 2 puts 2 back in the
                // box and writes 2 again.
                if (d <= 0)
                {
                    d = oldValue;
                    TextBoxDuration.Text = Convert.ToString(d, System.Globalization.CultureInfo.CurrentCulture);
                }
                
                HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.MesurementDuration.Value = d;

                m_Observer.Update();

                // A longer duration can push the sum past the interval: pre-bleach 1 plus duration
                // 5 gives 6, which exceeds an interval of 4, so the interval becomes 6.
                UpdateIntervalDuration();
            }
            catch (Exception excep)
            {
                // The full exception goes to the trace and only its message to the console; the
                // user then sees a validation message and the restored value.
                DebugSystem.Trace(excep.ToString());
                Console.WriteLine("Exception :" + excep.Message);
                //If a value was entered that coudn't be converted,
                //restore the previous value and display a warning
                TextBoxDuration.ShowValidationMessage("Sorry, this is not a valid number.");
                TextBoxDuration.Text = Convert.ToString(oldValue, System.Globalization.CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// Updates pre bleach duration
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBoxPreBleachCount_TextSubmitted(object sender, System.EventArgs e)
        {
            double oldValue = HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.PreBleachDuration.Value;
            try
            {
                // Convert to double and check whether a valid number has been entered
                double d = Convert.ToDouble(TextBoxPreBleachCount.Text, System.Globalization.CultureInfo.CurrentCulture);
                // A negative value is routed into the catch block so it gets the same message and
                // restore as unparsable text; zero is accepted.
                if (d < 0)
                    throw new Exception();
                HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.PreBleachDuration.Value = d;

                m_Observer.Update();

                // A new pre-bleach value may likewise raise the interval to the new sum.
                UpdateIntervalDuration();
            }
            catch (Exception excep)
            {
                DebugSystem.Trace(excep.ToString());
                Console.WriteLine("Exception :" + excep.Message);
                //If a value was entered that coudn't be converted,
                //restore the previous value and display a warning
                TextBoxPreBleachCount.ShowValidationMessage("Sorry, this is not a valid number.");
                TextBoxPreBleachCount.Text = Convert.ToString(oldValue, System.Globalization.CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// Updates repetitions at point
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBoxPointRepitition_TextSubmitted(object sender, System.EventArgs e)
        {
            int oldValue = HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.RepetitionsOnPoint.Value;
            try
            {
                // Convert to int and check whether a valid number has been entered
                int i = Convert.ToInt32(TextBoxPointRepitition.Text, System.Globalization.CultureInfo.CurrentCulture);
                // Only 1 to 1000 inclusive is accepted; 0 or 1001 goes to the catch block, as does
                // text too large for an int, which makes Convert.ToInt32 throw an
                // OverflowException.
                if (i < 1 || i > 1000)
                    throw new Exception();
                HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.RepetitionsOnPoint.Value = i;

                // Repetitions do not take part in the interval rule, so UpdateIntervalDuration is
                // not called here.
                m_Observer.Update();



            }
            catch (Exception excep)
            {
                DebugSystem.Trace(excep.ToString());
                Console.WriteLine("Exception :" + excep.Message);
                //If a value was entered that coudn't be converted,
                //restore the previous value and display a warning
                TextBoxPointRepitition.ShowValidationMessage("Sorry, this is not a valid number.");
                TextBoxPointRepitition.Text = Convert.ToString(oldValue, System.Globalization.CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// Updates interval duration
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBoxIntervalRepitition_TextSubmitted(object sender, System.EventArgs e)
        {
            double oldValue = HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IntervalDuration.Value;
            try
            {
                // Convert to double and check whether a valid number has been entered
                double d = Convert.ToDouble(TextBoxIntervalRepitition.Text, System.Globalization.CultureInfo.CurrentCulture);
                // No range check here; UpdateIntervalDuration afterwards raises a too-small value,
                // so entering 3 with pre-bleach 1 and duration 5 stores 3, then 6.
                HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IntervalDuration.Value = d;

                m_Observer.Update();

                UpdateIntervalDuration();
            }
            catch (Exception excep)
            {
                DebugSystem.Trace(excep.ToString());
                Console.WriteLine("Exception :" + excep.Message);
                //If a value was entered that coudn't be converted,
                //restore the previous value and display a warning
                RALVONOMessageBox.Show("Sorry, this is not a valid number.");
                TextBoxIntervalRepitition.Text = Convert.ToString(oldValue, System.Globalization.CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// In case measurement duration, pre bleach or interval should be updated this function
        /// assures that these three parameter are consistent. Interval duration must be
        /// at least pre bleach duration plus measurement duration.
        /// </summary>
        private void UpdateIntervalDuration()
        {
            //In "Minimize option": Update interval duration to the sum between pre bleach and measurement duration
            //Check for lenght of the interval duration in case that the measurement duration has been changed
            if ((HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.PreBleachDuration.Value + HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.MesurementDuration.Value > HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IntervalDuration.Value) || (lmsCheckBox1.Checked))
            {
                // Runs when pre-bleach plus duration exceeds the interval, or always while
                // Minimize is checked; with pre-bleach 2, duration 3 and interval 10, an unchecked
                // box leaves 10 and a checked box sets 5.
                HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IntervalDuration.Value = 
                    HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.PreBleachDuration.Value + 
                    HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.MesurementDuration.Value;
                // double.ToString() uses the current culture, matching the culture used when this
                // box is parsed on submit.
                TextBoxIntervalRepitition.Text = HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IntervalDuration.Value.ToString();
            }
        }

        private void TextBoxDefinedPointCount_TextSubmitted(object sender, System.EventArgs e)
        {
            // Not enabled for editing, parameter is updated with help of the beamparkscanchrimodule
        }

        private void TextBoxBaseName_TextSubmitted(object sender, System.EventArgs e)
        {
            // Kept so that every rejected branch and the catch block can put the stored name back.
            string oldValue = HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.BaseNameMeasurement.Value;
            try
            {
                string newName = TextBoxBaseName.Text;
                // The 50-character limit is checked again on submit because the key-press filter
                // only sees typed characters.
                if (newName.Length > 50)
                {
                    TextBoxBaseName.ShowValidationMessage("Sorry, name is too long.");
                    TextBoxBaseName.Text = oldValue;
                }
                else if (newName.Contains("*") || newName.Contains("?"))
                {
                    // Only * and ? are rejected at submit; the other blocked characters are
                    // filtered as they are typed in OnBaseNameKeyPress.
                    TextBoxBaseName.ShowValidationMessage("Sorry, no wildcard characters allowed in name.");
                    TextBoxBaseName.Text = oldValue;
                }
                else
                    HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.BaseNameMeasurement.Value = newName;

                // Called on every path, including the rejected ones, after the box text has been
                // restored.
                m_Observer.Update();
            }
            catch (Exception excep)
            {
                DebugSystem.Trace(excep.ToString());
                Console.WriteLine("Exception :" + excep.Message);
                TextBoxBaseName.ShowValidationMessage("Sorry, this is not a valid string.");
                TextBoxBaseName.Text = oldValue;
            }
        }

        /// <summary>Updates comment</summary>
        private void TextBoxComment_TextSubmitted(object sender, System.EventArgs e)
        {
            // The comment is stored as typed with no checks; the catch block restores the stored
            // text only if the node write throws.
            string oldValue = HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.Comment.Value;
            try
            {
                string newName = TextBoxComment.Text;
                HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.Comment.Value = newName;
                m_Observer.Update();
            }
            catch (Exception excep)
            {
                DebugSystem.Trace(excep.ToString());
                Console.WriteLine("Exception :" + excep.Message);
                TextBoxComment.ShowValidationMessage("Sorry, this is not a valid string.");
                TextBoxComment.Text = oldValue;
            }
        }


        /// <summary>
        /// Updates new run number
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBoxRun_TextSubmitted(object sender, System.EventArgs e)
        {
            int oldValue = HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.RunCount.Value;
            try
            {
                // Any parsable int is stored, including zero and negative numbers; empty or
                // non-numeric text throws and restores the old run number.
                int newRun = Convert.ToInt32(TextBoxRun.Text, System.Globalization.CultureInfo.CurrentCulture);

                HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.RunCount.Value = newRun;

                m_Observer.Update();
            }
            catch (Exception excep)
            {
                DebugSystem.Trace(excep.ToString());
                Console.WriteLine("Exception :" + excep.Message);
                TextBoxRun.ShowValidationMessage("Sorry, this is not a valid value.");
                TextBoxRun.Text = oldValue.ToString();
            }
        }

        /// <summary>Rejects characters not allowed in the base name and limits its length</summary>
        private void OnBaseNameKeyPress(object sender, KeyPressEventArgs e)
        {
            // True means the typed character is let through; false marks the key press as handled
            // so the character is dropped.
            bool consonant;
            switch (e.KeyChar)
            {
                // Each of these characters is rejected whatever the current length of the name.
                case '<'://LT
                case '>'://GT
                case '*'://MULT
                case '/'://DIV
                case '\\'://BckSLSH
                case '|':
                case '?':
                case '€'://Euro
                case '!':
                case '"':
                case ':':
                case ';':
                case '$':
                case '&':
                case '=':
                case '^':
                    consonant = false;
                    break;
                default:
                    consonant = true;
                    break;
            }
            // Once the name has 50 or more characters, every further allowed key is blocked except
            // Backspace, so the user can still shorten the name.
            if (consonant && TextBoxBaseName.Text.Length >= 50 &&  e.KeyChar != (char)Keys.Back)
                consonant = false;
            
            // Setting Handled stops the text box from inserting the character.
            if (!consonant)
                e.Handled = true;
        }
    }
}
