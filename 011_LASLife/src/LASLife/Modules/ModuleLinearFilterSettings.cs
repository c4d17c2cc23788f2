// HEADER/
///////////////////////////////////////////////////////////////////////////
//
/// <summary>
/// <pat>
/// PROJECT : LAS AF
/// PACKAGE : LAS_AF_Main
/// PURPOSE : module for settings of linear filters
/// </pat>
/// </summary>
//
///////////////////////////////////////////////////////////////////////////
/// HEADER.C/
///////////////////////////////////////////////////////////////////////////
// --- including ---
using System;

using SoftwarePatterns;
using static ImageProcessing.KernelFilter;
using ResLibrary;

using VelmeTro.GUI;
using GUISubject;
using System.Windows.Forms;
using System.Drawing;

/// HEADER.END/

namespace LASLife.Modules
{
    /// CLASS.C/
    ///////////////////////////////////////////////////////////////////////
    /// <summary>
    /// class implements a module for settings of filter kernels (linear filters)
    /// </summary>
    /// 
    public class ModuleLinearFilterSettings : LMSControlPanel
    {
        /// CLASS.VARIABLES.C/
        protected LMSNumericUpDown m_NumericUpDownKernelSize;	// Numerics dialog
        protected LMSLabel m_LabelKernelSize;

        protected IObserver m_Observer;

        protected LMSLabel m_LabelWeighting;
        protected LMSNumericUpDown m_NumericUpDownWeighting;

        protected ITSubjectEntry<ParameterSet> m_EntryLinearFilterParams;
        
        protected System.Drawing.Bitmap m_Bitmap_Chain;

        private bool m_bSharpen;

        /// CLASS.VARIABLES.END

        /// CLASS.PUBLIC.Functions.C/
        /// CONSTRUCT.C/
        // --- constructing ---

        public ModuleLinearFilterSettings(ITSubjectEntry<ParameterSet> LinearFilterParameterSet, string sModuleName)
        {
            // Initialise subject and observer:
            // update OnUpdateObserver() will be called, if an subject changed
            m_EntryLinearFilterParams = LinearFilterParameterSet;

            m_Observer = SubjectManager.CreateObserver("ModuleLinearFilterSettings");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
            m_Observer.Register(m_EntryLinearFilterParams);

            InitControl(sModuleName);
        }

        /// <summary>
        /// Switches the panel between two widths. 280 is wide enough to show the weighting label
        /// and control, which span x = 160 to 264; 150 is the default width set in InitControl.
        /// </summary>
        public bool Sharpen
        {
            get { return m_bSharpen; }
            set
            {
                m_bSharpen = value;

                if (m_bSharpen)
                {
                    Size = new Size(280, 90);
                }
                else
                {
                    Size = new Size(150, 90);
                }
            }
        }

        /// CONSTRUCT.END

        /// CLASS.PUBLIC.Functions.END

        /// CLASS.PROTECTED.Functions.C/

        protected void InitControl(string sModuleName)
        {
            // Reads the shared parameter set once so the kernel-size control can start from the
            // stored kernel width.
            ParameterSet filterParameters = (ParameterSet)m_EntryLinearFilterParams.Get();

            // construct numeric controls
            m_NumericUpDownKernelSize = new LMSNumericUpDown();
            m_LabelKernelSize = new LMSLabel();

            this.m_NumericUpDownWeighting = new LMSNumericUpDown();
            this.m_LabelWeighting = new LMSLabel();

            // initialise dialog
            SuspendLayout();

            // Starts in the narrow layout, matching Sharpen being false, so the weighting controls
            // placed beyond x = 150 lie outside the panel until Sharpen is set to true.
            this.Size = new Size(150, 90);
            this.Text = ResObj.Instance.GetString("ID_Process_FilterSettings");
            this.Name = sModuleName;
            PanelState = ControlPanelState.FullOpened;
            PanelStyle = ControlPanelStyle.Light;
            
            this.Controls.Add(m_LabelKernelSize);
            this.Controls.Add(m_NumericUpDownKernelSize);
            this.Controls.Add(m_LabelWeighting);
            this.Controls.Add(m_NumericUpDownWeighting);

            this.HelpIcon = true;
            this.m_Bitmap_Chain = ResObj.Instance.GetBitmap("ID_Bitmap_Chain");

            // The help click publishes this panel's Name, so the module name passed to the
            // constructor is the help key.
            this.HelpClicked += new EventHandler(ModuleLinearFilterSettings_HelpClicked);

            // initialise numeric kernel size dialog
            m_LabelKernelSize.Name = "LabelKernelSize";
            m_LabelKernelSize.Location = new Point(88, 44);
            m_LabelKernelSize.Size = new Size(56, 16);
            m_LabelKernelSize.Text = ResObj.Instance.GetString("ID_ModuleLinearFilter_KernelSize");

            m_NumericUpDownKernelSize.Name = "NumericUpDownKernelSize";
            m_NumericUpDownKernelSize.Location = new Point(32, 40);
            m_NumericUpDownKernelSize.Size = new Size(48, 23);
            m_NumericUpDownKernelSize.DecimalPlaces = 0;

            // increment kernel with 2 to ensure, that kernel has a center
            m_NumericUpDownKernelSize.Increment = 2;

            // Because the step is 2, an odd starting width stays odd. For example, a stored width
            // of 3 steps to 5, 7 and so on up to 99.
            m_NumericUpDownKernelSize.Maximum = 99;
            m_NumericUpDownKernelSize.Minimum = 3;

            // The value is assigned before the ValueChanged handler is attached below, so loading
            // the stored width does not write it straight back to the entry.
            m_NumericUpDownKernelSize.Value = filterParameters.KernelSize3D.Width;

            m_NumericUpDownKernelSize.ReadOnly = false;
            m_NumericUpDownKernelSize.ValueChanged += new EventHandler(NumericUpDownKernelSize_ValueChanged);

            // initialise numeric weighting dialog
            m_LabelWeighting.Name = "LabelWeighting";
            m_LabelWeighting.Location = new Point(208, 44);
            m_LabelWeighting.Size = new Size(56, 16);
            m_LabelWeighting.Text = ResObj.Instance.GetString("ID_ModuleLinearFilter_Weighting");

            m_NumericUpDownWeighting.Name = "NumericUpDownWeighting";
            m_NumericUpDownWeighting.Location = new Point(160, 40);
            m_NumericUpDownWeighting.Size = new Size(40, 23);
            m_NumericUpDownWeighting.Minimum = 0;
            m_NumericUpDownWeighting.Maximum = 100;
            // This handler is attached before the default value is assigned. If that assignment
            // changes the value, the handler runs and writes a weight factor of 10 / 5 = 2 into
            // the shared parameter set during construction.
            m_NumericUpDownWeighting.ValueChanged += new EventHandler(NumericUpDownWeighting_ValueChanged);
            m_NumericUpDownWeighting.Value = 10;

            ResumeLayout(false);
        }

        /// DESTRUCT
        /// release resources, e.g. observer

        protected override void Dispose(bool disposing)
        {
            // Disposing the observer ends its registration and update event before the base panel
            // releases its controls.
            if (m_Observer != null)
            {
                m_Observer.Dispose();
            }

            base.Dispose(disposing);
        }

        /// EVENT.C/
        // --- event - change numeric value kernelsize - apply ---

        private void NumericUpDownKernelSize_ValueChanged(object sender, EventArgs e)
        {
            // Follows a read, modify, write order: get the current set, change only the kernel
            // size, set it back, then notify the other observers through SubjectManager. Other
            // fields such as WeightFactor keep their values.
            ParameterSet filterParameters = (ParameterSet)m_EntryLinearFilterParams.Get();
            // Width and Height both take the same value, so the kernel is always square. For
            // example, choosing 7 gives a 7 x 7 kernel.
            filterParameters.KernelSize3D.Width = (int)m_NumericUpDownKernelSize.Value;
            filterParameters.KernelSize3D.Height = (int)m_NumericUpDownKernelSize.Value;

            m_EntryLinearFilterParams.Set(filterParameters);
            SubjectManager.Update(m_Observer);
        }

        private void NumericUpDownWeighting_ValueChanged(object sender, EventArgs e)
        {
            float weighting = (float)m_NumericUpDownWeighting.Value;

            // Maps the 0 to 100 control range onto a weight factor from 0 to 20. For example, 10
            // gives 2.0 and 55 gives 11.0.
            weighting = weighting / 5;
            
            ParameterSet filterParameters = (ParameterSet)m_EntryLinearFilterParams.Get();
            filterParameters.WeightFactor = weighting;

            m_EntryLinearFilterParams.Set(filterParameters);
            SubjectManager.Update(m_Observer);
        }

        /// <summary>
        /// Runs when a registered subject changes, and it reflects changes made elsewhere back into
        /// the kernel-size control. The weighting control is not refreshed here.
        /// </summary>
        protected virtual void OnUpdateObserver(object sender, EventArgs e)
        {
            // Other subjects can trigger this observer, so the panel reacts only when the linear
            // filter entry itself has changed.
            if (m_Observer.HasEntryChanged(m_EntryLinearFilterParams))
            {
                ParameterSet filterParameters = (ParameterSet)m_EntryLinearFilterParams.Get();
                m_NumericUpDownKernelSize.Value = filterParameters.KernelSize3D.Width;
                // The second assignment overrides the first, so the control finally shows the
                // kernel Height.
                m_NumericUpDownKernelSize.Value = filterParameters.KernelSize3D.Height;
            }
        }

        private void ModuleLinearFilterSettings_HelpClicked(object sender, EventArgs e)
        {
            // Stores this panel's name as the global help identifier and then triggers the
            // observer update, so that help topic becomes the current one.
            GUISubject.GUISubjectNode.Instance.HelpID.Set(this.Name);
            m_Observer.Update();
        }
        /// EVENT.END

        /// CLASS.PROTECTED.Functions.END
    }
    /// CLASS.END
}
/// FILE.END
