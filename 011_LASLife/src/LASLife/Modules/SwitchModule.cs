/*
 * Provides a header panel for editing one FRAP definition step (frame count, time, a minimize
 * flag) and for deleting it, plus a subject node that holds enable and cancel flags for change
 * buttons. The step panel watches the FRAP bleach mode and fly mode entries through an observer;
 * RegisterObserver binds it to a step node and adds that node to the same observer. Any observed
 * update reloads the controls from the node and raises StepChanged. User edits travel the other
 * way: the handler writes into the node, calls the observer's Update and, except for the minimize
 * box, raises StepChanged. Until RegisterObserver has run, every edit handler and the delete
 * button do nothing.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using VelmeTro.GUI;

using SoftwarePatterns;
using HWServerConnection;

namespace LASLife.Modules
{
    #region ModuleFRAPBleachTimeStep

    public class ModuleFRAPBleachTimeStep : LMSControlPanel
    {
        #region Private members

        //Observer, Subject architecture
        IObserver m_Observer = null;

        // The current FRAP definition step
        ServerStateNode_DefinitionStep m_DefinitionStep = null;

        // Controls
        LMSNumericUpDown m_NumericFrames;
        LMSNumericUpDown m_NumericTime;
        LMSCheckBox m_CheckBoxMinimize;
        LMSButton m_ButtonDelete;

        // indicates whether this step module is used for a timestep of a point bleach definition
        // controls the visibilty of some controls
        bool m_bPointBleachMode;

        #endregion

        #region Events

        /// <summary>
        /// Raised after frame or time edits and after every observer update; toggling minimize or
        /// deleting does not raise it directly.
        /// </summary>
        public event EventHandler StepChanged;

        #endregion

        #region Constructor / Dispose

        public ModuleFRAPBleachTimeStep(bool bIsPointBleachstep)
        {
            // Must be set before CreateControls, which reads it to hide the frames field and
            // minimize box and to lock the time field.
            m_bPointBleachMode = bIsPointBleachstep;
            // Make the background transparent
            TransparentBackColorForce = true;
            // Request an Observer
            m_Observer = SubjectManager.CreateObserver("ModuleTScan");
            // Add an update Event Handler
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
            // Register the Observer on the FRAP bleach mode and fly mode entries
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FRAP.UseBleachMode);
            // Changes to either FRAP entry reach OnUpdateObserver, because fly mode decides which
            // controls UpdateControls enables.
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FRAP.IsFlyModeEnabled);

            // Set the panel style
            PanelStyle = ControlPanelStyle.Header;

            this.Size = new Size(100, 170);

            // Controls are created after the size is set; their positions are absolute, not
            // derived from the panel size.
            this.CreateControls();
        }

        /// <summary>
        /// Cleaning before deletion
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (m_DefinitionStep != null)
            {
                // The bound step node is unregistered before the observer itself is disposed.
                m_Observer.UnRegister(m_DefinitionStep);
            }

            if (m_Observer != null)
            {
                m_Observer.Dispose();
            }
            base.Dispose(disposing);
        }

        private void OnUpdateObserver(object sender, EventArgs e)
        {
            UpdateControls();
            // Reloading first means StepChanged listeners see controls that already match the
            // server state.
            SendStepChangedEvent();
        }

        private void m_NumericFrames_ValueChanged(object sender, EventArgs e)
        {
            if (m_DefinitionStep != null)
            {
                // ValueChanged and TextSubmitted both store the same value, so an edit counts
                // whether it arrives by spinning or by typed entry.
                m_DefinitionStep.FrameCount.Set(Convert.ToInt32(m_NumericFrames.Value));
                m_Observer.Update();
                SendStepChangedEvent();
            }
        }

        private void m_NumericFrames_TextSubmitted(object sender, EventArgs e)
        {
            if (m_DefinitionStep != null)
            {
                m_DefinitionStep.FrameCount.Set(Convert.ToInt32(m_NumericFrames.Value));
                m_Observer.Update();
                SendStepChangedEvent();
            }
        }

        private void m_NumericTime_ValueChanged(object sender, EventArgs e)
        {
            if (m_DefinitionStep != null)
            {
                m_DefinitionStep.Time.Set(Convert.ToDouble(m_NumericTime.Value));
                m_Observer.Update();
                SendStepChangedEvent();
            }
        }

        private void m_NumericTime_TextSubmitted(object sender, EventArgs e)
        {
            if (m_DefinitionStep != null)
            {
                m_DefinitionStep.Time.Set(Convert.ToDouble(m_NumericTime.Value));
                m_Observer.Update();
                SendStepChangedEvent();
            }
        }

        private void m_CheckBoxMinimize_CheckedChanged(object sender, EventArgs e)
        {
            if (m_DefinitionStep != null)
            {
                // Unlike the other edits, this one does not raise StepChanged here; listeners only
                // hear of it if the observer update comes back through OnUpdateObserver.
                m_DefinitionStep.IsMinimized.Set(m_CheckBoxMinimize.Checked);
                m_Observer.Update();
            }
        }

        private void m_ButtonDelete_Click(object sender, EventArgs e)
        {
            if (m_DefinitionStep != null)
            {
                Command_ATL_FRAP_RemovePostBleach DeleteCmd = new Command_ATL_FRAP_RemovePostBleach();
                // The command identifies the step to remove only by its step type.
                DeleteCmd.eRemoveStep = (BRABETIX.EFRAPDefinitionStep) m_DefinitionStep.StepType.Get();
                DeleteCmd.Do();
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
        }

        public void RegisterObserver(ServerStateNode_DefinitionStep step)
        {
            m_DefinitionStep = step;
            m_Observer.Register(m_DefinitionStep);

            // Relies on enum order: only step types declared after Bleach get a delete button, so
            // pre-bleach and bleach steps can't be removed here.
            if ((BRABETIX.EFRAPDefinitionStep)m_DefinitionStep.StepType.Get() > BRABETIX.EFRAPDefinitionStep.eFRAPDefinitionStepBleach)
            {
                m_ButtonDelete.Visible = true;
            }
            else
            {
                m_ButtonDelete.Visible = false;
            }

            // Loads the new node's values at once instead of waiting for the next observer update.
            this.UpdateControls();
        }

        protected void CreateControls()
        {
            // LMSNumericUpDown_1
            m_NumericFrames = new LMSNumericUpDown();
            m_NumericFrames.Name = "m_NumericFrames";
            m_NumericFrames.DecimalPlaces = 0;
            m_NumericFrames.Hexadecimal = false;
            m_NumericFrames.Increment = 1;
            m_NumericFrames.InterceptArrowKeys = false;
            m_NumericFrames.LMSContextMenu = null;
            // The four controls are stacked at x=10; if the set heights hold, frames sits at y=30,
            // time at 65 (30+25+10), the checkbox at 100 (65+25+10) and the button at 138
            // (100+23+15).
            m_NumericFrames.Location = new Point(10, 30);
            m_NumericFrames.Maximum = long.MaxValue;
            // At least one frame; the value is later converted with Convert.ToInt32.
            m_NumericFrames.Minimum = 1;
            m_NumericFrames.Size = new Size(80, 25);
            m_NumericFrames.ThousandsSeparator = false;
            m_NumericFrames.TextAlign = HorizontalAlignment.Right;
            m_NumericFrames.TextSubmitted += new EventHandler(m_NumericFrames_TextSubmitted);
            m_NumericFrames.ValueChanged += new EventHandler(m_NumericFrames_ValueChanged);
            m_NumericFrames.Visible = !m_bPointBleachMode;

            // LMSNumericUpDown_3
            m_NumericTime = new LMSNumericUpDown();
            m_NumericTime.Name = "m_NumericTime";
            m_NumericTime.DecimalPlaces = 3;
            m_NumericTime.Hexadecimal = false;
            // Three decimal places with a 0.001 step lets time move in thousandths.
            m_NumericTime.Increment = (decimal)0.001;
            m_NumericTime.InterceptArrowKeys = false;
            m_NumericTime.LMSContextMenu = null;
            m_NumericTime.Location = new Point(10, m_NumericFrames.Bottom + 10);
            m_NumericTime.Maximum = long.MaxValue;
            m_NumericTime.Minimum = 0;
            m_NumericTime.Size = new Size(80, 25);
            m_NumericTime.ThousandsSeparator = false;
            m_NumericTime.TextAlign = HorizontalAlignment.Right;
            m_NumericTime.TextSubmitted += new EventHandler(m_NumericTime_TextSubmitted);
            m_NumericTime.ValueChanged += new EventHandler(m_NumericTime_ValueChanged);
            m_NumericTime.ReadOnly = this.m_bPointBleachMode;
            // In point bleach mode the time is shown but not editable; UpdateControls may
            // re-enable it for a bleach step without fly mode.
            m_NumericTime.Enabled = !this.m_bPointBleachMode;
            m_NumericTime.TextBox.IsDoubleDigit = true;

            // LMSCheckBox_1
            this.m_CheckBoxMinimize = new LMSCheckBox();
            this.m_CheckBoxMinimize.Name = "m_CheckBoxMinimize";
            this.m_CheckBoxMinimize.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left);
            this.m_CheckBoxMinimize.Text = "minimize";
            this.m_CheckBoxMinimize.Location = new Point(10, m_NumericTime.Bottom + 10);
            this.m_CheckBoxMinimize.Size = new Size(80, 23);
            this.m_CheckBoxMinimize.Checked = false;
            this.m_CheckBoxMinimize.Visible = !this.m_bPointBleachMode;
            this.m_CheckBoxMinimize.CheckAlign = ContentAlignment.MiddleRight;
            this.m_CheckBoxMinimize.CheckedChanged += new EventHandler(m_CheckBoxMinimize_CheckedChanged);

            // LMSButton_2
            this.m_ButtonDelete = new LMSButton();
            this.m_ButtonDelete.Name = "m_ButtonDelete";
            this.m_ButtonDelete.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left);
            this.m_ButtonDelete.Location = new Point(10, this.m_CheckBoxMinimize.Bottom + 15);
            this.m_ButtonDelete.FixButtonSize = ButtonSize.Small;
            this.m_ButtonDelete.Width = 80;
            this.m_ButtonDelete.Text = "Delete";
            this.m_ButtonDelete.Click += new EventHandler(m_ButtonDelete_Click);


            // Add the controls to the controls collection
            this.Controls.Add(m_NumericFrames);
            this.Controls.Add(m_NumericTime);
            this.Controls.Add(m_CheckBoxMinimize);
            this.Controls.Add(m_ButtonDelete);
        }

        protected void UpdateControls()
        {
            try
            {
                if (m_DefinitionStep != null)
                {
                    // If the frame count is not yet valid the controls keep their current values
                    // and the title is left unchanged.
                    if (!m_DefinitionStep.FrameCount.IsValid)
                    {
                        return;
                    }

                    // Get the status messages from the server
                    int nFrameCount = (int)m_DefinitionStep.FrameCount.Get();
                    double dTime = (double)m_DefinitionStep.Time.Get();
                    bool bChecked = (bool)m_DefinitionStep.IsMinimized.Get();
                    BRABETIX.EFRAPDefinitionStep StepType = (BRABETIX.EFRAPDefinitionStep)m_DefinitionStep.StepType.Get();

                    // The panel title is a localized string looked up by the step type's enum
                    // name.
                    this.Text = ResLibrary.ResObj.Instance.GetString(StepType.ToString());

                    // Send the server status to the controls
                    m_NumericFrames.ValueWithoutEvent = Convert.ToInt32(nFrameCount);
                    // The numeric fields are set through ValueWithoutEvent, whereas the checkbox
                    // below is set through Checked, which may raise its CheckedChanged handler and
                    // write the value back.
                    m_NumericTime.ValueWithoutEvent = Convert.ToDecimal(dTime);
                    m_CheckBoxMinimize.Checked = bChecked;

                    // Pre-bleach steps, and bleach steps while fly mode is on, hide minimize and
                    // lock the time; a bleach step with fly mode off shows and unlocks them; other
                    // step types keep their current state.
                    if (StepType == BRABETIX.EFRAPDefinitionStep.eFRAPDefinitionStepPreBleach ||
                        (StepType == BRABETIX.EFRAPDefinitionStep.eFRAPDefinitionStepBleach &&
                        (bool)ServerStateNode_Root.Instance.Acquire.FRAP.IsFlyModeEnabled.Get()))
                    {
                        m_CheckBoxMinimize.Visible = false;
                        m_NumericTime.Enabled = false;
                    }
                    else if (StepType == BRABETIX.EFRAPDefinitionStep.eFRAPDefinitionStepBleach &&
                        !(bool)ServerStateNode_Root.Instance.Acquire.FRAP.IsFlyModeEnabled.Get())
                    {
                        m_CheckBoxMinimize.Visible = true;
                        m_NumericTime.Enabled = true;
                    }

                }
            }
            catch (Exception ex)
            {
                // Any failure while reading the node is only traced, so controls may be left
                // partly updated.
                DebugSystem.Trace(ex.ToString());
            }
        }

        protected void SendStepChangedEvent()
        {
            // The null check covers the case of no subscribers.
            if (StepChanged != null)
            {
                StepChanged(this, new EventArgs());
            }
        }

        #endregion
    }

    #endregion

    /// <summary>
    /// Publishes five bool entries under the subject name ModuleChangeButtons: preview, reset and
    /// apply start enabled, while the two cancel-display flags start false.
    /// </summary>
    public class ModuleChangeButtonsSubjectNode : SubjectNode
    {
        public ITSubjectEntry<bool> PreviewEnabled;
        public ITSubjectEntry<bool> ResetEnabled;
        public ITSubjectEntry<bool> ApplyEnabled;
        public ITSubjectEntry<bool> ShowCancelOnApplyBtn; 
        public ITSubjectEntry<bool> ShowCancelOnPreviewBtn;

        public ModuleChangeButtonsSubjectNode() : base("ModuleChangeButtons")
        {
            // Entries are created in the constructor so the public fields are set before any
            // caller can read them.
            InitializeEntries();
        }

        private void InitializeEntries()
        {
            PreviewEnabled = m_Subject.CreateEntry<bool>("PreviewEnabled", true);
            ResetEnabled = m_Subject.CreateEntry<bool>("ResetEnabled", true);
            ApplyEnabled = m_Subject.CreateEntry<bool>("ApplyEnabled", true);
            this.ShowCancelOnApplyBtn = m_Subject.CreateEntry<bool>("ShowCancelOnApplyBtn", false);
            this.ShowCancelOnPreviewBtn = m_Subject.CreateEntry<bool>("ShowCancelOnPreviewBtn", false);

        }
    }
}
