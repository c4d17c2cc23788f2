/*
 * A floating panel for the detector's time-gate settings: a gating checkbox, a wavelength spinner
 * and slider, gate start and end spinners, and a one-range bar, all mirrored to entries of a
 * ServerStateNode_Detector. After construction, RegisterObserver must be called with the detector
 * node; it subscribes the observer to the node's time-gate entries and fills the controls. From
 * then on, user edits write the node and call m_Observer.Update(). Node changes come back through
 * OnUpdateObserver, which refreshes the controls through ValueWithoutEvent so that no handler
 * fires again. Gate start and end are held as integers on the node and shown divided by 1000 with
 * an "ns" unit. When built with automatic close, any interaction restarts a 10-second timer, after
 * which the panel fades out and disposes itself.
 */
using VelmeTro.GUI;
using System;
using System.Drawing;
using System.Windows.Forms;
using GUISubject;
using HWServerConnection;
using SoftwarePatterns;
using CommonDataStructures;
using System.ComponentModel;

//Namespace for detection unit
namespace LASLife.Forms
{
    /// <summary>
    /// LMSControlPanel that draw the Time Gate settings.
    /// </summary>
    public class FormDetectionUnitTimeGate : LMSControlPanel
    {
        #region Type declarations

        /// <summary>
        /// timer to close form after a few seconds
        /// </summary>
        private Timer m_TimerStart;

        /// <summary>
        /// timer to reduce Opacity (fade out form)
        /// </summary>
        private Timer m_TimerOpacity;

        /// <summary>
        /// CheckboxGatingActive
        /// </summary>
        private LMSCheckBox m_CheckboxGatingActive;

        /// <summary>
        /// LabelLaserLine
        /// </summary>
        private LMSLabel m_LabelWavelength;

        /// <summary>
        /// LabelLaserLineUnit
        /// </summary>
        private LMSLabel m_LabelWavelengthUnit;

        /// <summary>
        /// LabelStart
        /// </summary>
        private LMSLabel m_LabelStart;

        /// <summary>
        /// LabelStartUnit
        /// </summary>
        private LMSLabel m_LabelStartUnit;

        /// <summary>
        /// LabelEnd
        /// </summary>
        private LMSLabel m_LabelEnd;

        /// <summary>
        /// LabelEndUnit
        /// </summary>
        private LMSLabel m_LabelEndUnit;

        /// <summary>
        /// NumUpDownLaserLine
        /// </summary>
        private LMSNumericUpDown m_NumUpDownWavelength;

        /// <summary>
        /// NumUpDownGateStart
        /// </summary>
        private LMSNumericUpDown m_NumUpDownStart;

        /// <summary>
        /// NumUpDownGateEnd
        /// </summary>
        private LMSNumericUpDown m_NumUpDownEnd;

        /// <summary>
        /// TrackBarLaserLine
        /// </summary>
        private RALVONOTrackBar m_TrackBarWavelength;

        /// <summary>
        /// Range Bar for Time Gate.
        /// </summary>
        private LMSMultipleRangeBar MultipleRangeBarGate;

        /// <summary>
        /// Store the workflow bar at creation time of this form.
        /// </summary>
        private EWorkflowBar m_eWorkflowCreatedIn;

        /// <summary>
        /// Indicates whether the form closes after 10 seconds
        /// </summary>
        private bool m_bAutomaticClose;

        /// <summary>
        /// Observer for the subject GUISubjectNode.
        /// </summary>
        private IObserver m_Observer;

        /// <summary>
        /// Detector Subject Node.
        /// </summary>
        private ServerStateNode_Detector m_DetectorNode;
        #endregion

        #region Constructors

        /// <summary>
        /// default constructor
        /// </summary>
        /// <param name="bAutomaticClose">bool whether form should close after timer</param>
        public FormDetectionUnitTimeGate(bool bAutomaticClose)
		{
            // This flag decides whether the 10-second close timer and the fade-out run at all;
            // every handler checks it before restarting m_TimerStart.
            m_bAutomaticClose = bAutomaticClose;

            // The observer is created and hooked before any detector node exists, so at first it
            // watches only the workflow bar, which OnUpdateObserver uses to close the panel.
            m_Observer = SubjectManager.CreateObserver("ModuleDetectionUnit");
            m_Observer.UpdateEvent += OnUpdateObserver;
            m_Observer.Register(GUISubjectNode.Instance.WorkflowBar);

            // The close countdown starts when the panel loads, not at construction.
            Load += FormDetectionUnitTimeGate_Load;

            // Required designer variable.
			InitializeComponent();

            // Must run after InitializeComponent, which sets Name to a different value; running
            // afterwards leaves Name as the help key that OnHelpClicked publishes.
            InitModuleHelp();

            // OnUpdateObserver closes the panel only when the workflow bar reports a change and
            // its value still equals this one captured at creation.
            m_eWorkflowCreatedIn = GUISubjectNode.Instance.WorkflowBar.Get();
		}
        #endregion

        #region Overrides and eventhandler

        /// <summary>
        /// Shows the help icon and routes its click to OnHelpClicked.
        /// </summary>
        private void InitModuleHelp()
        {
            Name = "FormDetectionUnitTimeGate";
            HelpIcon = true;
            HelpClicked += OnHelpClicked;
        }

        private void OnHelpClicked(object sender, EventArgs e)
        {
            // Publishes this panel's Name as the help ID, then calls Update so the observer passes
            // the change on.
            GUISubjectNode.Instance.HelpID.Set(Name);
            m_Observer.Update();
        }

        /// <summary>
        /// Release resources
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The observer is released even when disposing is false; the components container,
            // which owns both timers, is released only on an explicit dispose.
            if (m_Observer != null)
            {
                m_Observer.Dispose();
            }

            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
		}

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            m_CheckboxGatingActive = new LMSCheckBox();
            m_LabelWavelength = new LMSLabel();
            m_LabelWavelengthUnit = new LMSLabel();
            m_LabelStart = new LMSLabel();
            m_LabelStartUnit = new LMSLabel();
            m_LabelEnd = new LMSLabel();
            m_LabelEndUnit = new LMSLabel();
            m_NumUpDownWavelength = new LMSNumericUpDown();
            m_NumUpDownStart = new LMSNumericUpDown();
            m_NumUpDownEnd = new LMSNumericUpDown();
            m_TrackBarWavelength = new RALVONOTrackBar();
            MultipleRangeBarGate = new LMSMultipleRangeBar();

            this.m_TimerStart = new System.Windows.Forms.Timer(this.components);
            this.m_TimerOpacity = new System.Windows.Forms.Timer(this.components);


            //m_TrackBarWavelength
            ((ISupportInitialize)(m_TrackBarWavelength)).BeginInit();
            SuspendLayout();

            // 
            // m_CheckboxGatingActive
            // 
            m_CheckboxGatingActive.Name = "m_CheckboxGatingActive";
            m_CheckboxGatingActive.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            m_CheckboxGatingActive.Location = new Point(16, 36);
            m_CheckboxGatingActive.Size = new Size(100, 24);
            m_CheckboxGatingActive.Text = "Gating Active";
            m_CheckboxGatingActive.Checked = false;
            m_CheckboxGatingActive.Visible = true;

            // 
            // m_LabelWavelength
            // 
            m_LabelWavelength.AutoSize = false;
            m_LabelWavelength.Font = new Font("UniversCond", 8F);
            m_LabelWavelength.RALVONOContextMenu = null;
            m_LabelWavelength.Location = new Point(16, 68);
            m_LabelWavelength.Size = new Size(80, 16);
            m_LabelWavelength.Name = "m_LabelLaserLine";
            m_LabelWavelength.TabIndex = 9;
            m_LabelWavelength.Text = "WLL Line :";
            m_LabelWavelength.TextAlign = ContentAlignment.MiddleLeft;
            m_LabelWavelength.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left));

            // 
            // m_LabelWavelengthUnit
            // 
            m_LabelWavelengthUnit.Name = "m_LabelLaserLineUnit";
            m_LabelWavelengthUnit.AutoSize = true;
            m_LabelWavelengthUnit.Font = new Font("UniversCond", 8F);
            m_LabelWavelengthUnit.RALVONOContextMenu = null;
            m_LabelWavelengthUnit.Location = new Point(176, 68);
            m_LabelWavelengthUnit.Size = new Size(25, 16);
            m_LabelWavelengthUnit.TabIndex = 10;
            m_LabelWavelengthUnit.Text = "nm";
            m_LabelWavelengthUnit.TextAlign = ContentAlignment.MiddleLeft;
            m_LabelWavelengthUnit.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left));

            //
            // m_LabelStart
            //
            m_LabelStart.Name = "m_LabelStart";
            m_LabelStart.AutoSize = false;
            m_LabelStart.Font = new Font("UniversCond", 8F);
            m_LabelStart.RALVONOContextMenu = null;
            m_LabelStart.Location = new Point(16, 96);
            m_LabelStart.Size = new Size(80, 16);
            m_LabelStart.TabIndex = 9;
            m_LabelStart.Text = "Gate Start :";
            m_LabelStart.TextAlign = ContentAlignment.MiddleLeft;
            m_LabelStart.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left));
            m_LabelStart.Location = new Point(16,96);
            m_LabelStart.Size = new Size(50, 16);

            //
            // m_LabelStartUnit
            //
            m_LabelStartUnit.Name = "m_LabelStartUnit";
            m_LabelStartUnit.AutoSize = true;
            m_LabelStartUnit.Font = new Font("UniversCond", 8F);
            m_LabelStartUnit.RALVONOContextMenu = null;
            m_LabelStartUnit.Location = new Point(176, 96);
            m_LabelStartUnit.Size = new Size(25, 16);
            m_LabelStartUnit.TabIndex = 10;
            m_LabelStartUnit.Text = "ns";
            m_LabelStartUnit.TextAlign = ContentAlignment.MiddleLeft;
            m_LabelStartUnit.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left));

            //
            // m_LabelEnd
            //
            m_LabelEnd.Name = "m_LabelEnd";
            m_LabelEnd.AutoSize = false;
            m_LabelEnd.Font = new Font("UniversCond", 8F);
            m_LabelEnd.RALVONOContextMenu = null;
            m_LabelEnd.Location = new Point(16, 124);
            m_LabelEnd.Size = new Size(80, 16);
            m_LabelEnd.TabIndex = 9;
            m_LabelEnd.Text = "Gate End :";
            m_LabelEnd.TextAlign = ContentAlignment.MiddleLeft;
            m_LabelEnd.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left));

            //
            // m_LabelEndUnit
            //
            m_LabelEndUnit.Name = "m_LabelEndUnit";
            m_LabelEndUnit.AutoSize = true;
            m_LabelEndUnit.Font = new Font("UniversCond", 8F);
            m_LabelEndUnit.RALVONOContextMenu = null;
            m_LabelEndUnit.Location = new Point(176, 124);
            m_LabelEndUnit.Size = new Size(25, 16);
            m_LabelEndUnit.TabIndex = 10;
            m_LabelEndUnit.Text = "ns";
            m_LabelEndUnit.TextAlign = ContentAlignment.MiddleLeft;
            m_LabelEndUnit.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left));


            //
            // m_NumUpDownWavelength
            // 
            m_NumUpDownWavelength.Name = "m_NumUpDownWavelength";
            m_NumUpDownWavelength.Hexadecimal = false;
            m_NumUpDownWavelength.Increment = new decimal(new int[] {1, 0, 0, 0});
            m_NumUpDownWavelength.Minimum = new decimal(new int[] {470, 0, 0, 0});
            m_NumUpDownWavelength.Maximum = new decimal(new int[] { 670, 0, 0, 0 });
            m_NumUpDownWavelength.DecimalPlaces = 0;
            m_NumUpDownWavelength.TextAlign = HorizontalAlignment.Right;
            m_NumUpDownWavelength.Location = new Point(96, 64);
            m_NumUpDownWavelength.Size = new Size(70, 24);
            this.m_NumUpDownWavelength.TextSubmitted += new System.EventHandler(m_NumUpDownWavelength_TextSubmitted);
            this.m_NumUpDownWavelength.ValueChanged += new System.EventHandler(m_NumUpDownWavelength_TextSubmitted);

            //
            // m_NumUpDownStart
            //
            m_NumUpDownStart.Name = "m_NumUpDownStart";
            m_NumUpDownStart.Hexadecimal = false;
            m_NumUpDownStart.Increment = new decimal(new int[] {1, 0, 0, 65536});
            m_NumUpDownStart.Minimum = new decimal(new int[] {0, 0, 0, 0});
            m_NumUpDownStart.Maximum = new decimal(new int[] {50, 0, 0, 0});
            m_NumUpDownStart.DecimalPlaces = 2;
            m_NumUpDownStart.TextAlign = HorizontalAlignment.Right;
            m_NumUpDownStart.Location = new Point(96, 92);
            m_NumUpDownStart.Size = new Size(70, 24);
            m_NumUpDownStart.TextSubmitted += new EventHandler(m_NumUpDownStart_TextSubmitted);
            m_NumUpDownStart.MouseClick += new MouseEventHandler(m_NumUpDownStart_TextSubmitted);


            // 
            // m_NumUpDownEnd
            // 
            m_NumUpDownEnd.Name = "m_NumUpDownEnd";
            m_NumUpDownEnd.Hexadecimal = false;
            m_NumUpDownEnd.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            m_NumUpDownEnd.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            m_NumUpDownEnd.Maximum = new decimal(new int[] { 50, 0, 0, 0 });
            m_NumUpDownEnd.DecimalPlaces = 2;
            m_NumUpDownEnd.TextAlign = HorizontalAlignment.Right;
            m_NumUpDownEnd.Location = new Point(96, 120);
            m_NumUpDownEnd.Size = new Size(70, 24);
            m_NumUpDownEnd.TextSubmitted += new EventHandler(m_NumUpDownEnd_TextSubmitted);
            m_NumUpDownEnd.MouseClick += new MouseEventHandler(m_NumUpDownEnd_TextSubmitted);

            // 
            // m_TrackBarWavelength
            // 
            m_TrackBarWavelength.AutoSize = false;
            m_TrackBarWavelength.FillColor = Color.Empty;
            m_TrackBarWavelength.GradientFillColor_1 = Color.Empty;
            m_TrackBarWavelength.GradientFillColor_2 = Color.Empty;
            m_TrackBarWavelength.IsSizeable = false;
            m_TrackBarWavelength.RALVONOContextMenu = null;
            m_TrackBarWavelength.Location = new Point(15, 175);
            m_TrackBarWavelength.Size = new Size(200, 15);
            m_TrackBarWavelength.Maximum = 10;
            m_TrackBarWavelength.Minimum = 0;
            m_TrackBarWavelength.Name = "m_TrackBarLaserLine";
            m_TrackBarWavelength.RangeHeight = 6;
            m_TrackBarWavelength.TabIndex = 7;
            m_TrackBarWavelength.TrackerPos = 10;
            m_TrackBarWavelength.TransparentBackround = true;
            m_TrackBarWavelength.ValueWithoutEvent = 0;
            m_TrackBarWavelength.ValueChanged += new EventHandler(m_TrackBarWavelength_ValueChanged);

            //
            // MultipleRangeBarGate
            //
            MultipleRangeBarGate.AllowMouseWheel = false;
            MultipleRangeBarGate.BackColor = Color.FromArgb(165, 166, 161);
            MultipleRangeBarGate.RALVONOContextMenu = null;
            MultipleRangeBarGate.Location = new Point(16, 150);
            MultipleRangeBarGate.Maximum = 1000;
            MultipleRangeBarGate.MaximumVisible = 1000;
            MultipleRangeBarGate.Minimum = 1;
            MultipleRangeBarGate.MinimumVisible = 1;
            MultipleRangeBarGate.MinimumWorldRange = 5;
            MultipleRangeBarGate.Name = "MultipleRangeBarGate";
            MultipleRangeBarGate.SizableRangeBars = false;
            MultipleRangeBarGate.Size = new Size(200, 15);
            MultipleRangeBarGate.TabIndex = 3;
            MultipleRangeBarGate.Text = "Frames";
            MultipleRangeBarGate.EventMouseUp += new EventHandler(MultipleRangeBarGate_EventWorldDataMouseUp);
            MultipleRangeBarGate.EventKeyUp += new EventHandler(MultipleRangeBarGate_EventKeyUp);
            MultipleRangeBarGate.EventDataChanged += new EventHandler(MultipleRangeBarGate_EventWorldDataChanged);

            // 
            // m_TimerStart
            // 
            this.m_TimerStart.Interval = 10000;
            m_TimerStart.Tick += new EventHandler(m_TimerStart_Tick);

            // 
            // m_TimerOpacity
            // 
            m_TimerOpacity.Tick += new EventHandler(m_TimerOpacity_Tick);

            // 
            // FormDetectionUnitTimeGate
            // 
            ClientSize = new Size(209, 160);
            Controls.Add(m_CheckboxGatingActive);
            Controls.Add(m_LabelWavelength);
            Controls.Add(m_LabelWavelengthUnit);
            Controls.Add(m_LabelStart);
            Controls.Add(m_LabelStartUnit);
            Controls.Add(m_LabelEnd);
            Controls.Add(m_LabelEndUnit);
            Controls.Add(m_NumUpDownWavelength);
            Controls.Add(m_NumUpDownStart);
            Controls.Add(m_NumUpDownEnd);

            Name = "FormDetectionUnitSignal";
            ShowInTaskbar = false;
            Text = "Gate Settings: ";

            Click += FormDetectionUnitTimeGate_Click;

        ((ISupportInitialize)(m_TrackBarWavelength)).EndInit();
            ResumeLayout(false);
        }
        #endregion

        #region Resizing

        /// <summary>
        /// Re-arrange controls.
        /// </summary>
        protected void RelocateControls()
		{
			//we don't need this for now - fixed size form
		}
        #endregion
		
        #region Public methods

        /// <summary>
        /// Register observer to get Detector Parameter.
        /// </summary>
        /// <param name="detector">Detector object</param>
        public void RegisterObserver(ServerStateNode_Detector detector)
        {
            // Registering counts as activity: calling Stop before Start resets a running timer, so
            // the full 10 seconds count from now.
            if (m_bAutomaticClose)
            {
                m_TimerStart.Stop();
                m_TimerStart.Start();
            }

            // Stored before the registrations because OnUpdateObserver, UpdateModule, UpdateValues
            // and the input handlers all read m_DetectorNode.
            m_DetectorNode = detector;
            m_Observer.Register(m_DetectorNode);

            // Each time-gate entry is registered on its own so that OnUpdateObserver can use
            // HasEntryChanged to choose between a full rebuild and a value refresh.
            m_Observer.Register(m_DetectorNode.CanDoTimeGate);
            m_Observer.Register(m_DetectorNode.TimeGateActivated);
            m_Observer.Register(m_DetectorNode.TimeGatePulseStart);
            m_Observer.Register(m_DetectorNode.TimeGatePulseEnd);
            m_Observer.Register(m_DetectorNode.TimeGateMaxPulseOffset);
            m_Observer.Register(m_DetectorNode.TimeGateMaxPulseTime);
            m_Observer.Register(m_DetectorNode.TimeGateMinPulseTime);
            m_Observer.Register(m_DetectorNode.TimeGateMaxTotalTime);
            m_Observer.Register(m_DetectorNode.TimeGateWavelength);

            // Fills the controls from the node and only then hooks the checkbox handler.
            InitModule();
        }
        #endregion

        #region Private methods

        /// <summary>
        /// IObserverUpdate(...)
        /// </summary>
        private void OnUpdateObserver(object sender, EventArgs e)
        {
            // Until RegisterObserver has run, the node is null and only the workflow-bar check
            // below can act.
            if (m_DetectorNode != null)
            {
                // Activation or a new maximum total time changes enabled states and control
                // limits, so the full UpdateModule rebuild runs.
                if (m_Observer.HasEntryChanged(m_DetectorNode.TimeGateActivated) || m_Observer.HasEntryChanged(m_DetectorNode.TimeGateMaxTotalTime))
                {
                    UpdateModule();
                }

                // Start, end or wavelength changes keep the limits, so only the shown values are
                // refreshed.
                if (m_Observer.HasEntryChanged(m_DetectorNode.TimeGatePulseStart) || m_Observer.HasEntryChanged(m_DetectorNode.TimeGatePulseEnd) || m_Observer.HasEntryChanged(m_DetectorNode.TimeGateWavelength))
                {
                    UpdateValues();
                }
            }
            //At changing the workflow the form closes a second(the first time changing). This is usefull at a single module calling("ModulePerformDone"),
            // but not if this module will be called for one common Workflow. For a common Workflow the member variable m_eWorkflowCreatedIn would always equal the Workflow bar
            //
            //Notice: The module "ModulePerformDone" is never set to a new Workflow (Measurement,Preview and so on). Instead it stays at an old Workflow.

            if (m_Observer.HasEntryChanged(GUISubjectNode.Instance.WorkflowBar) && m_bAutomaticClose
                    && m_eWorkflowCreatedIn == GUISubjectNode.Instance.WorkflowBar.Get())
            {
                // Stops any running fade, leaves floating mode, signals the close and then
                // disposes the panel, in that order.
                m_TimerOpacity.Stop();
                StopFloating();
                SendCloseEvent();
                Dispose();
            }
        }

        private void InitModule()
        {
            if (m_DetectorNode != null)
            {
                // The checkbox takes the node's state before CheckedChanged is hooked on the next
                // line, so this first assignment writes nothing back to the node.
                m_CheckboxGatingActive.Checked = m_DetectorNode.TimeGateActivated.Value;

                // Hooked here rather than in InitializeComponent, so the handler, which writes to
                // m_DetectorNode, can only run once a node has been stored.
                m_CheckboxGatingActive.CheckedChanged += new System.EventHandler(this.m_CheckboxGatingActive_CheckedChanged);

                UpdateModule();
            }
        }

        /// <summary>
        /// Rebuilds the panel from the node: values, the limits of every control, the single gate
        /// range and the enabled state.
        /// </summary>
        private void UpdateModule()
        {
            if (m_DetectorNode != null)
            {
                bool bGateActive = m_DetectorNode.TimeGateActivated.Value;
                int nGateStart = m_DetectorNode.TimeGatePulseStart.Value;
                int nGateEnd = m_DetectorNode.TimeGatePulseEnd.Value;
                int nGateMaxTotalTime = m_DetectorNode.TimeGateMaxTotalTime.Value;
                int nWavelength = m_DetectorNode.TimeGateWavelength.Value;
                // If no AOTF matches, both limits stay 0.0 and the wavelength spinner and slider
                // get 0 as minimum and maximum.
                double dMinWL = 0.0; 
                double dMaxWL = 0.0; 

                // Limits come from the first AOTF in the list whose type equals the tandem
                // qualifier; the break ignores any later match.
                foreach (ServerStateNode_AOTF aotf in HWServerConnection.ServerStateNode_Root.Instance.Confocal.AOTFList)
                {
                    if (aotf.AOTFeType.Value == (int)BRABETIX.EAotfQualifier.eTypeTandemAOTF)
                    {
                        dMinWL = aotf.WavelengthMin.Value;
                        dMaxWL = aotf.WavelengthMax.Value;
                        break;
                    }
                }
                
                m_CheckboxGatingActive.Checked = bGateActive;

                m_NumUpDownWavelength.ValueWithoutEvent = (decimal) nWavelength;
                m_NumUpDownWavelength.Maximum = (decimal)dMaxWL;
                m_NumUpDownWavelength.Minimum = (decimal)dMinWL;

                m_TrackBarWavelength.Maximum = (int)dMaxWL;
                m_TrackBarWavelength.Minimum = (int)dMinWL;
                m_TrackBarWavelength.ValueWithoutEvent = nWavelength;

                // Dividing the node's integer by 1000.0 gives the shown ns value; for example 2500
                // becomes 2.50 with the spinner's two decimal places.
                m_NumUpDownStart.ValueWithoutEvent = (decimal)(nGateStart / 1000.0);
                m_NumUpDownStart.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
                // Start and end spinners share the range 0 to the maximum total time divided by
                // 1000; a maximum of 50000 gives 0 to 50.
                m_NumUpDownStart.Maximum = (decimal)(nGateMaxTotalTime / 1000.0);

                m_NumUpDownEnd.ValueWithoutEvent = (decimal)(nGateEnd / 1000.0);
                m_NumUpDownEnd.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
                m_NumUpDownEnd.Maximum = (decimal)(nGateMaxTotalTime / 1000.0);

                // The bar is cleared and given exactly one range, which is why UpdateValues and
                // the spinner handlers address it as index 0.
                MultipleRangeBarGate.Minimum = 0;
                MultipleRangeBarGate.Maximum = (nGateMaxTotalTime / 1000.0);
                MultipleRangeBarGate.RemoveAllRangeBars();
                MultipleRangeBarGate.AddControl((nGateStart / 1000.0),(nGateEnd / 1000.0));
                MultipleRangeBarGate.UpdateRangeBarMinMax(0);
                
                // The same enabled set as GateControls_Enabled, but taken from the node instead of
                // the checkbox.
                m_LabelWavelength.Enabled = bGateActive;
                m_LabelWavelengthUnit.Enabled = bGateActive;
                m_LabelStart.Enabled = bGateActive;
                m_LabelStartUnit.Enabled = bGateActive;
                m_LabelEnd.Enabled = bGateActive;
                m_LabelEndUnit.Enabled = bGateActive;
                m_NumUpDownWavelength.Enabled = bGateActive;
                m_NumUpDownStart.Enabled = bGateActive;
                m_NumUpDownEnd.Enabled = bGateActive;
                m_TrackBarWavelength.Enabled = bGateActive;
                MultipleRangeBarGate.Enabled = bGateActive;
            }
        }

        /// <summary>
        /// Refreshes only the shown values and keeps limits and enabled states; every write uses
        /// ValueWithoutEvent so the change does not loop back to the node.
        /// </summary>
        private void UpdateValues()
        {
            if (m_DetectorNode != null)
            {
                int nGateStart = m_DetectorNode.TimeGatePulseStart.Value;
                int nGateEnd = m_DetectorNode.TimeGatePulseEnd.Value;
                int nWavelength = m_DetectorNode.TimeGateWavelength.Value;

                m_NumUpDownWavelength.ValueWithoutEvent = nWavelength;
                m_TrackBarWavelength.ValueWithoutEvent = nWavelength;
                m_NumUpDownStart.ValueWithoutEvent = (decimal)(nGateStart / 1000.0);
                m_NumUpDownEnd.ValueWithoutEvent = (decimal)(nGateEnd / 1000.0);

                Double dStart = (nGateStart / 1000.0);
                Double dEnd = (nGateEnd / 1000.0);

                Double dStartTotalRangeBar = 0.0;
                Double dEndTotalRangeBar = 0.0;
                // The bar is moved only when its ends differ from the node; node values 2500 and
                // 7500 against a bar at 2.5 and 7.5 leave it untouched.
                MultipleRangeBarGate.GetXWorldDataRange(0, ref dStartTotalRangeBar, ref dEndTotalRangeBar);

                if (dStart != dStartTotalRangeBar || dEnd != dEndTotalRangeBar)
                {
                    MultipleRangeBarGate.SetWorldXDataRangeWithoutEvent(0, dStart, dEnd);
                }

            }
        }

        /// <summary>
        /// Enables or disables the gate controls from the checkbox's current state; the checkbox
        /// itself stays enabled so gating can be switched back on.
        /// </summary>
        private void GateControls_Enabled()
        {
            Boolean bGateActive = m_CheckboxGatingActive.Checked;
            m_LabelWavelength.Enabled = bGateActive;
            m_LabelWavelengthUnit.Enabled = bGateActive;
            m_LabelStart.Enabled = bGateActive;
            m_LabelStartUnit.Enabled = bGateActive;
            m_LabelEnd.Enabled = bGateActive;
            m_LabelEndUnit.Enabled = bGateActive;
            m_NumUpDownWavelength.Enabled = bGateActive;
            m_NumUpDownStart.Enabled = bGateActive;
            m_NumUpDownEnd.Enabled = bGateActive;
            MultipleRangeBarGate.Enabled = bGateActive;
            m_TrackBarWavelength.Enabled = bGateActive;
        }
        #endregion

        #region eventhandler

        /// <summary>
        /// After 10 seconds without activity the wait ends and the fade begins; m_TimerOpacity
        /// keeps its default interval because InitializeComponent sets none.
        /// </summary>
        private void m_TimerStart_Tick(object sender, EventArgs e)
        {
            m_TimerStart.Stop();
            m_TimerOpacity.Start();
        }

        private void m_TimerOpacity_Tick(object sender, EventArgs e)
        {
            // Each tick lowers opacity by 0.1, so a fully opaque panel reaches zero after about
            // ten ticks.
            Opacity -= 0.1;
            if (Opacity <= 0)
            {
                m_TimerOpacity.Stop();
                // Unlike the workflow-bar close in OnUpdateObserver, the fade-out ends without
                // SendCloseEvent.
                StopFloating();
                Dispose();
            }
        }

        private void FormDetectionUnitTimeGate_Load(object sender, EventArgs e)
        {
            if (m_bAutomaticClose)
            {
                // Auto-close panels are kept on top of other windows while they count down.
                TopMost = true;
                m_TimerStart.Start();
            }
        }

        /// <summary>
        /// A click on the panel counts as activity and restarts the countdown.
        /// </summary>
        private void FormDetectionUnitTimeGate_Click(object sender, EventArgs e)
        {
            if (m_bAutomaticClose)
            {
                m_TimerStart.Stop();
                m_TimerStart.Start();
            }
        }
 
        /// <summary>
        /// On checkbox gating active checked changed, toggle the gate
        /// </summary>
        private void m_CheckboxGatingActive_CheckedChanged(object sender, EventArgs e)
        {
            // As in every input handler below, user input restarts the 10-second countdown when
            // auto-close is on.
            if (m_bAutomaticClose)
            {
                m_TimerStart.Stop();
                m_TimerStart.Start();
            }

            // Writes the new state to the node, then calls Update so the change is passed on.
            m_DetectorNode.TimeGateActivated.Value = m_CheckboxGatingActive.Checked;
            m_Observer.Update();

            // Enables or disables the controls straight from the checkbox, without waiting for a
            // node update.
            GateControls_Enabled();
        }

        /// <summary>
        /// One wavelength numericUpDown textbox submitted
        /// </summary>
        private void m_NumUpDownWavelength_TextSubmitted(object sender, EventArgs e)
        {
            // This handler is attached to both TextSubmitted and ValueChanged of the spinner, so
            // it runs for typed values and for stepped changes alike.
            if (m_bAutomaticClose)
            {
                m_TimerStart.Stop();
                m_TimerStart.Start();
            }

            try
            {
                // Convert.ToInt32 on a decimal rounds to the nearest whole number, with ties going
                // to even; with zero decimal places the value is normally whole already.
                int WL = Convert.ToInt32(m_NumUpDownWavelength.Value);
                m_DetectorNode.TimeGateWavelength.Set(WL);

                // The slider follows without raising its own ValueChanged, which would otherwise
                // set the node a second time.
                m_TrackBarWavelength.ValueWithoutEvent = WL;
                m_Observer.Update();
            }
            catch (Exception exc)
            {
                DebugSystem.Trace(exc.ToString());
                Console.WriteLine("Exception :" + exc.Message);
            }
        }

        /// <summary>
        /// One Start numericUpDown textbox submitted
        /// </summary>
        private void m_NumUpDownStart_TextSubmitted(object sender, EventArgs e)
        {
            // Also attached to MouseClick, so a click on the spinner submits its current value as
            // well.
            if (m_bAutomaticClose)
            {
                m_TimerStart.Stop();
                m_TimerStart.Start();
            }

            try
            {
                double start = 0;
                start = Convert.ToDouble(m_NumUpDownStart.Value);
                // The cast truncates toward zero: 2.5 ns becomes 2500, and a value with two
                // decimals such as 2.57 becomes 2570.
                int gateStart = (int)(start * 1000);

                m_DetectorNode.TimeGatePulseStart.Set(gateStart);
                m_Observer.Update();
                
                Double dNewStart = 0.0;
                Double dNewEnd = 0.0;
                // Only the start of range 0 is moved and its current end is kept, so the bar
                // follows the spinner without raising EventDataChanged.
                MultipleRangeBarGate.GetXWorldDataRange(0, ref dNewStart, ref dNewEnd);
                if (start != dNewStart)
                {
                    MultipleRangeBarGate.SetWorldXDataRangeWithoutEvent(0, start, dNewEnd);
                }
            }
            catch (Exception exc)
            {
                DebugSystem.Trace(exc.ToString());
            }
        }

        /// <summary>
        /// One end numericUpDown textbox submitted
        /// </summary>
        private void m_NumUpDownEnd_TextSubmitted(object sender, EventArgs e)
        {
            if (m_bAutomaticClose)
            {
                m_TimerStart.Stop();
                m_TimerStart.Start();
            }

            try
            {
                double end = 0;
                end = Convert.ToDouble(m_NumUpDownEnd.Value);
                // Same conversion as for the start: 7.25 becomes 7250.
                int gateEnd = (int)(end * 1000);
                m_DetectorNode.TimeGatePulseEnd.Set(gateEnd);
                m_Observer.Update();
                
                Double dNewStart = 0.0;
                Double dNewEnd = 0.0;
                // Mirrors the start handler: the bar's start is kept and only its end moves.
                MultipleRangeBarGate.GetXWorldDataRange(0,ref dNewStart, ref dNewEnd);
                if (end != dNewEnd)
                {
                    MultipleRangeBarGate.SetWorldXDataRangeWithoutEvent(0, dNewStart, end);
                }
            }
            catch (Exception exc)
            {
                DebugSystem.Trace(exc.ToString());
            }


        }

        /// <summary>
        /// On trackBarWavelengt value changed (via drag and drop slider)
        /// </summary>
        private void m_TrackBarWavelength_ValueChanged(object sender, EventArgs e)
        {
            if (m_bAutomaticClose)
            {
                m_TimerStart.Stop();
                m_TimerStart.Start();
            }

            try
            {
                // The slider's integer is put into the spinner without an event, so
                // m_NumUpDownWavelength_TextSubmitted does not run and set the node a second time.
                int Wavelength = m_TrackBarWavelength.Value;
                m_NumUpDownWavelength.ValueWithoutEvent = (decimal) Wavelength;

                m_DetectorNode.TimeGateWavelength.Set(Wavelength);
                m_Observer.Update();
            }
            catch (Exception exc)
            {
                DebugSystem.Trace(exc.ToString());
            }
        }

        /// <summary>
        /// The World data changed, event is fired via drag and drop.
        /// </summary>
        private void MultipleRangeBarGate_EventWorldDataChanged(object sender, EventArgs e)
        {
            if (m_bAutomaticClose)
            {
                m_TimerStart.Stop();
                m_TimerStart.Start();
            }
            try
            {
                // The event data must be a RangeDataArgs; any other type makes the cast throw, and
                // the catch only traces it.
                LMSMultipleRangeBar.RangeDataArgs rangeData = (LMSMultipleRangeBar.RangeDataArgs)e;
                // Range positions are in shown ns units; multiplying by 1000 and truncating gives
                // the node's integer, so X1 = 1.2345 becomes 1234.
                int gateStart = (int)(rangeData.X1 * 1000);
                int gateEnd = (int)(rangeData.X2 * 1000);

                m_DetectorNode.TimeGatePulseStart.Set(gateStart);
                m_DetectorNode.TimeGatePulseEnd.Set(gateEnd);
                m_Observer.Update();
                
                // The spinners take the raw range values without an event, so their handlers do
                // not write the node again.
                m_NumUpDownStart.ValueWithoutEvent = (decimal)(rangeData.X1);
                m_NumUpDownEnd.ValueWithoutEvent = (decimal)(rangeData.X2);
            }

            catch (Exception exc)
            {
                DebugSystem.Trace(exc.ToString());
            }
        }

        /// <summary>
        /// The World data changed, event is fired via drag and drop mouse up.
        /// </summary>
        private void MultipleRangeBarGate_EventWorldDataMouseUp(object sender, EventArgs e)
        {
            if (m_bAutomaticClose)
            {
                m_TimerStart.Stop();
                m_TimerStart.Start();
            }
            
            try
            {
                // Same path as the data-changed handler, run when the mouse is released on the
                // bar.
                LMSMultipleRangeBar.RangeDataArgs rangeData = (LMSMultipleRangeBar.RangeDataArgs)e;
                int gateStart = (int)(rangeData.X1 * 1000);
                int gateEnd = (int)(rangeData.X2 * 1000);

                m_DetectorNode.TimeGatePulseStart.Set(gateStart);
                m_DetectorNode.TimeGatePulseEnd.Set(gateEnd);
                m_Observer.Update();

                m_NumUpDownStart.ValueWithoutEvent = (decimal)(rangeData.X1);
                m_NumUpDownEnd.ValueWithoutEvent = (decimal)(rangeData.X2);
            }

            catch (Exception exc)
            {
                DebugSystem.Trace(exc.ToString());
            }
        }

        /// <summary>
        /// The World data changed, event is fired via key up
        /// </summary>
        private void MultipleRangeBarGate_EventKeyUp(object sender, EventArgs e)
        {
            if (m_bAutomaticClose)
            {
                m_TimerStart.Stop();
                m_TimerStart.Start();
            }

            try
            {
                // Keyboard changes to the range take the same path: cast, scale by 1000, set both
                // node entries, then mirror into the spinners.
                LMSMultipleRangeBar.RangeDataArgs rangeData = (LMSMultipleRangeBar.RangeDataArgs)e;
                int gateStart = (int)(rangeData.X1 * 1000);
                int gateEnd = (int)(rangeData.X2 * 1000);

                m_DetectorNode.TimeGatePulseStart.Set(gateStart);
                m_DetectorNode.TimeGatePulseEnd.Set(gateEnd);
                m_Observer.Update();

                m_NumUpDownStart.ValueWithoutEvent = (decimal)(rangeData.X1);
                m_NumUpDownEnd.ValueWithoutEvent = (decimal)(rangeData.X2);
            }

            catch (Exception exc)
            {
                DebugSystem.Trace(exc.ToString());
            }
        }

        #endregion
	}
}
