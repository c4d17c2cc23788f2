/*
 * Edits a kernel filter parameter set kept in a shared subject entry through three controls: a
 * radius spinner, an iterations spinner and a 3D check box. The constructor stores the entry,
 * registers an observer on it and then builds the controls from the entry's current values. Each
 * change handler reads the parameter set, alters one part, writes it back with Set and passes this
 * module's observer to SubjectManager.Update. When the observer reports that the entry changed,
 * OnUpdateObserver copies the stored values back into the controls. Dispose detaches the handler
 * and releases the observer.
 */
using System;
using System.Text;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ResLibrary;
using SoftwarePatterns;

namespace LASLife.Modules
{
    /// <summary>
    /// Module for setting median filter parameters.
    /// </summary>
    public class ModuleKernelFilterSettings : VelmeTro.GUI.LMSControlPanel
    {
        #region members

        /// <summary>
        /// Number of iterations.
        /// </summary>
        protected VelmeTro.GUI.LMSNumericUpDown m_NumericUpDownIterations;
        /// <summary>
        /// Kernel radius.
        /// </summary>
        protected VelmeTro.GUI.LMSNumericUpDown m_NumericUpDownRadius;

        /// <summary>
        /// Caption beside the iterations spinner; its text is a resource string set in InitControl.
        /// </summary>
        protected VelmeTro.GUI.LMSLabel m_LabelIterations;
        protected VelmeTro.GUI.LMSLabel m_LabelRadius;
        /// <summary>
        /// 3D kernel
        /// </summary>
        public System.Windows.Forms.CheckBox m_CheckBox3D = null;
        /// Instance of the observer pattern.
        protected SoftwarePatterns.IObserver m_Observer = null;
        /// <summary>
        /// Tree entry for kernel filter parameters.
        /// </summary>
        protected ITSubjectEntry<ImageProcessing.KernelFilter.ParameterSet> m_EntryKernelFilterParams = null;
        /// <summary>
        /// Bitmap for 3D.
        /// </summary>
        protected Bitmap m_Bitmap_Chain;

        /// Default Constructor
        /// <param name="kernelFilterParameterSet">The parameter set referenced by this UI.</param>
        /// <remarks>Creates an instance of the class with the passed parameter references</remarks>
        public ModuleKernelFilterSettings(ITSubjectEntry<ImageProcessing.KernelFilter.ParameterSet> kernelFilterParameterSet) :
            base()
        {
            LinkHelp("DLG_process_median_filter_settings.html");

            // The entry is stored first because the observer registration and InitControl both
            // read this field.
            m_EntryKernelFilterParams = kernelFilterParameterSet;

            m_Observer = SubjectManager.CreateObserver("ModuleKernelFilterSettings");
            // Dispose removes this same handler before disposing the observer.
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
            // Registering on the entry the controls edit lets changes made elsewhere reach the
            // controls through OnUpdateObserver.
            m_Observer.Register(m_EntryKernelFilterParams);

            InitControl();
        }

        /// <summary>
        /// Initialisation of all controls.
        /// </summary>
        protected void InitControl()
        {
            // The controls start from this read of the entry; later changes arrive only through
            // OnUpdateObserver.
            ImageProcessing.KernelFilter.ParameterSet kernelFilterParamSet = (ImageProcessing.KernelFilter.ParameterSet)m_EntryKernelFilterParams.Get();

            // Create the controls
            m_NumericUpDownIterations = new VelmeTro.GUI.LMSNumericUpDown();
            m_NumericUpDownRadius = new VelmeTro.GUI.LMSNumericUpDown();
            m_LabelIterations = new VelmeTro.GUI.LMSLabel();
            m_LabelRadius = new VelmeTro.GUI.LMSLabel();
            // The 3D box is an LMSCheckBox held in a field typed as the Windows Forms CheckBox.
            m_CheckBox3D = new VelmeTro.GUI.LMSCheckBox();

            // Form settings.
            this.SuspendLayout();
            this.Size = new System.Drawing.Size(432, 90);
            this.Text = ResObj.Instance.GetString("ID_Process_FilterSettings");
            this.Name = "ModuleKernelFilterSettings";
            this.PanelState = VelmeTro.GUI.ControlPanelState.MinAndMax;
            this.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Small;
            this.Controls.Add(m_CheckBox3D);
            this.Controls.Add(m_LabelIterations);
            this.Controls.Add(m_LabelRadius);
            this.Controls.Add(m_NumericUpDownIterations);
            this.Controls.Add(m_NumericUpDownRadius);

            // 3D kernel icon
            m_Bitmap_Chain = ResObj.Instance.GetBitmap("ID_Bitmap_Chain");

            // CheckBox3D
            m_CheckBox3D.Name = "CheckBox3D";
            m_CheckBox3D.Location = new System.Drawing.Point(288, 40);
            m_CheckBox3D.Size = new System.Drawing.Size(96, 21);
            m_CheckBox3D.Text = ResObj.Instance.GetString("ID_Process_KernelFilter_3D");
            // Any depth above 1 shows as checked, so depth 3 is checked and depth 1 is not. The
            // handler is attached only on the next line, so this first assignment does not write
            // back into the entry.
            m_CheckBox3D.Checked = (kernelFilterParamSet.KernelSize3D.Depth > 1);
            m_CheckBox3D.CheckedChanged += new System.EventHandler(CheckBox3D_CheckedChanged);

            // LabelRadius
            m_LabelRadius.Name = "LabelRadius";
            m_LabelRadius.Location = new System.Drawing.Point(88, 44);
            m_LabelRadius.Size = new System.Drawing.Size(56, 16);
            m_LabelRadius.Text = ResObj.Instance.GetString("ID_Process_KernelFilter_Radius");

            // NumericUpDownRadius
            m_NumericUpDownRadius.Name = "NumericUpDownRadius";
            m_NumericUpDownRadius.Location = new System.Drawing.Point(32, 40);
            m_NumericUpDownRadius.Size = new System.Drawing.Size(48, 23);
            m_NumericUpDownRadius.DecimalPlaces = 0;
            // With Minimum 1 and Increment 2, stepping with the arrows runs through odd values: 1,
            // 3, 5 and so on.
            m_NumericUpDownRadius.Increment = 2;
            m_NumericUpDownRadius.Maximum = 99;
            m_NumericUpDownRadius.Minimum = 1;
            // Maximum and Minimum are set first so the stored width is applied within the 1 to 99
            // range. Only Width is read here, while the radius handler writes both Width and
            // Height.
            m_NumericUpDownRadius.Value = kernelFilterParamSet.KernelSize3D.Width;
            m_NumericUpDownRadius.ReadOnly = false;
            // Attached after Value is set, so initialisation does not start a write-back.
            m_NumericUpDownRadius.ValueChanged += new System.EventHandler(NumericUpDownRadius_ValueChanged);

            // NumericUpDownIterations
            m_NumericUpDownIterations.Name = "NumericUpDownIterations";
            m_NumericUpDownIterations.Location = new System.Drawing.Point(160, 40);
            m_NumericUpDownIterations.Size = new System.Drawing.Size(48, 23);
            m_NumericUpDownIterations.DecimalPlaces = 0;
            m_NumericUpDownIterations.Increment = 1;
            m_NumericUpDownIterations.Maximum = 99;
            m_NumericUpDownIterations.Minimum = 1;
            // Same order as the radius spinner: range first, then the stored count, then the
            // handler.
            m_NumericUpDownIterations.Value = kernelFilterParamSet.Iterations;
            m_NumericUpDownIterations.ReadOnly = false;
            m_NumericUpDownIterations.ValueChanged += new System.EventHandler(NumericUpDownIterations_ValueChanged);

            // LabelIterations
            m_LabelIterations.Name = "LabelIterations";
            m_LabelIterations.Location = new System.Drawing.Point(216, 44);
            m_LabelIterations.Size = new System.Drawing.Size(64, 16);
            m_LabelIterations.Text = ResObj.Instance.GetString("ID_Process_KernelFilter_Iterations");

            // ResumeLayout(false) ends the suspension without forcing an immediate layout pass;
            // every control was given an explicit location and size above.
            this.ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            // The observer is released only on explicit disposal. Setting the field to null makes
            // a second call skip this block.
            if (disposing)
            {
                {
                    if (m_Observer != null)
                    {
                        m_Observer.UpdateEvent -= new ObserverUpdateHandler(OnUpdateObserver);
                        m_Observer.Dispose();
                        m_Observer = null;
                    }
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Event handler when iterations were changed.
        /// </summary>
        /// <param name="sender">obj</param>
        /// <param name="e">EventArgs</param>
        private void NumericUpDownIterations_ValueChanged(object sender, EventArgs e)
        {
            // Every handler uses the same read-modify-write: fetch the set, change one value,
            // store it with Set, then pass this module's observer to SubjectManager.Update.
            ImageProcessing.KernelFilter.ParameterSet kernelFilterParamSet = (ImageProcessing.KernelFilter.ParameterSet)m_EntryKernelFilterParams.Get();
            kernelFilterParamSet.Iterations = (int)m_NumericUpDownIterations.Value;
            m_EntryKernelFilterParams.Set(kernelFilterParamSet);

            SubjectManager.Update(m_Observer);
        }

        /// <summary>
        /// Event handler when radius was changed.
        /// </summary>
        /// <param name="sender">obj</param>
        /// <param name="e">EventArgs</param>
        private void NumericUpDownRadius_ValueChanged(object sender, EventArgs e)
        {
            ImageProcessing.KernelFilter.ParameterSet kernelFilterParamSet = (ImageProcessing.KernelFilter.ParameterSet)m_EntryKernelFilterParams.Get();
            // The one spinner value sets both Width and Height, so 5 gives a 5 x 5 in-plane
            // kernel. Depth is left to the 3D check box.
            kernelFilterParamSet.KernelSize3D.Width = (int)m_NumericUpDownRadius.Value;
            kernelFilterParamSet.KernelSize3D.Height = (int)m_NumericUpDownRadius.Value;
            m_EntryKernelFilterParams.Set(kernelFilterParamSet);

            SubjectManager.Update(m_Observer);
        }

        /// <summary>
        /// Event handler when 3D stack was switch on or off.
        /// </summary>
        /// <param name="sender">obj</param>
        /// <param name="e">EventArgs</param>
        private void CheckBox3D_CheckedChanged(object sender, EventArgs e)
        {
            ImageProcessing.KernelFilter.ParameterSet kernelFilterParamSet = (ImageProcessing.KernelFilter.ParameterSet)m_EntryKernelFilterParams.Get();
            if (m_CheckBox3D.Checked)
            {
                // Checked writes a depth of 3 planes and unchecked writes 1. A stored depth of 2
                // therefore shows as checked, but it becomes 3 once the box is toggled off and on
                // again.
                kernelFilterParamSet.KernelSize3D.Depth = 3;
            }
            else
            {
                kernelFilterParamSet.KernelSize3D.Depth = 1;
            }
            m_EntryKernelFilterParams.Set(kernelFilterParamSet);

            SubjectManager.Update(m_Observer);
        }

        protected virtual void OnUpdateObserver(object sender, EventArgs e)
        {
            // Writing the control values below raises their ValueChanged handlers, which write the
            // same values back into the entry; the radius handler is detached while its value is written.
            if (m_Observer.HasEntryChanged(m_EntryKernelFilterParams))
            {
                // The set is read again here because the change may have come from another
                // observer of the same entry.
                ImageProcessing.KernelFilter.ParameterSet kernelFilterParamSet = (ImageProcessing.KernelFilter.ParameterSet)m_EntryKernelFilterParams.Get();
                if (kernelFilterParamSet.KernelSize3D.Depth > 1)
                {
                    // CheckBox raises CheckedChanged only when the state really changes, so an
                    // unchanged depth does not reach CheckBox3D_CheckedChanged. A change writes
                    // Depth back as 3 or 1.
                    m_CheckBox3D.Checked = true;
                }
                else
                {
                    m_CheckBox3D.Checked = false;
                }

                m_NumericUpDownRadius.ValueChanged -= new System.EventHandler(NumericUpDownRadius_ValueChanged);
                try
                {
                    m_NumericUpDownRadius.Value = kernelFilterParamSet.KernelSize3D.Width;
                    // Width is written first and then Height, so the spinner ends up showing
                    // Height. When the two are equal, the second write changes nothing.
                    m_NumericUpDownRadius.Value = kernelFilterParamSet.KernelSize3D.Height;
                }
                finally
                {
                    // The finally block reattaches the handler even if assigning Value throws, so
                    // later user edits still reach the entry.
                    m_NumericUpDownRadius.ValueChanged += new System.EventHandler(NumericUpDownRadius_ValueChanged);
                }
                m_NumericUpDownIterations.Value = kernelFilterParamSet.Iterations;
            }
        }

        #endregion members
    }
}
