/*
 * Provides a collapsible settings panel that edits the arrow spacing of a motion overlay filter
 * parameter set held in a shared subject entry. The constructor keeps the entry, hooks and
 * registers an observer on it, and only then builds the controls, which read the entry to seed the
 * spin box. When the spin box changes, the handler reads the whole parameter set, replaces only
 * ArrowSpacing, writes the set back and calls SubjectManager.Update with this panel's observer.
 * When the observer reports that the entry changed, the spin box is reloaded from it, and disposal
 * releases the observer before the base class is disposed.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using VelmeTro.GUI;
using ResLibrary;
using SoftwarePatterns;
using ImageProcessing;

namespace LASLife.Modules
{
    public class ModuleMotionFilterSettings: VelmeTro.GUI.LMSControlPanel
    {
        /// <summary>
        /// Panel elements
        /// </summary>
        protected LMSNumericUpDown m_NumericUpDownSpacing;
        protected LMSLabel m_LabelSpacing;

        /// <summary>
        /// Observer for filter parameters
        /// </summary>
        protected IObserver m_Observer;

        /// <summary>
        /// entry for filter parameters
        /// </summary>
        protected ITSubjectEntry<MotionOverlayFilter.ParameterSet> m_EntryMotionOverlayFilterParams;

        /// <summary>
        /// Constructor
        /// </summary>
        public ModuleMotionFilterSettings(ITSubjectEntry<MotionOverlayFilter.ParameterSet> MotionOverlayFilterParameterSet)
        {
			// The entry has to be stored before InitControl runs, because InitControl reads it to
			// get the starting spacing.
			this.m_EntryMotionOverlayFilterParams = MotionOverlayFilterParameterSet;

            // initialize observer
            m_Observer = SubjectManager.CreateObserver("ModuleMotionFilterSettings");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(this.OnUpdateObserver);
            // The handler is attached before registration, so no notification for this entry can
            // arrive without a handler to receive it.
            m_Observer.Register(m_EntryMotionOverlayFilterParams);

            InitControl();
        }

        /// <summary>
        /// create the control in runtime (not statically)
        /// </summary>
        protected void InitControl()
        {
            MotionOverlayFilter.ParameterSet filterParams = m_EntryMotionOverlayFilterParams.Get();
            
            m_NumericUpDownSpacing = new LMSNumericUpDown();
            m_LabelSpacing = new LMSLabel();
            
            this.SuspendLayout();
            
            this.Size = new System.Drawing.Size(150, 90);
            this.Text = ResObj.Instance.GetString("ID_Process_FilterSettings");
            this.Name = "ModuleMotionFilterSettings";
            this.PanelState = VelmeTro.GUI.ControlPanelState.eCollapsed;
            this.PanelStyle = VelmeTro.GUI.ControlPanelStyle.eRegular;
            this.Controls.Add(this.m_LabelSpacing);
            this.Controls.Add(this.m_NumericUpDownSpacing);

            // 
            // m_LabelSpacing
            // 
            this.m_LabelSpacing.Name = "LabelSpacing";
            this.m_LabelSpacing.Location = new System.Drawing.Point(88, 44);
            this.m_LabelSpacing.Size = new System.Drawing.Size(56, 16);
            this.m_LabelSpacing.Text = ResObj.Instance.GetString("ID_ModuleMotionFilter_Spacing");

            //
            // m_NumericUpDownSpacing
            //
            this.m_NumericUpDownSpacing.Name = "NumericUpDownSpacing";
            this.m_NumericUpDownSpacing.Location = new System.Drawing.Point(32, 40);
            this.m_NumericUpDownSpacing.Size = new System.Drawing.Size(48, 23);
            this.m_NumericUpDownSpacing.DecimalPlaces = 0;
            this.m_NumericUpDownSpacing.Increment = new decimal(1);
            this.m_NumericUpDownSpacing.Maximum = new decimal(99);
            this.m_NumericUpDownSpacing.Minimum = new decimal(1);
            // The starting value is assigned before ValueChanged is hooked, so seeding the box
            // does not write the same value back into the entry.
            this.m_NumericUpDownSpacing.Value = filterParams.ArrowSpacing;
			this.m_NumericUpDownSpacing.ReadOnly = true;
            this.m_NumericUpDownSpacing.ValueChanged += new System.EventHandler(this.NumericUpDownSpacing_ValueChanged);

            this.ResumeLayout(false);
        }

        /// <summary>
        /// The observer is disposed whether disposing is true or false, and the null check only
        /// guards against a constructor that failed before the observer existed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(m_Observer != null)
            {
                m_Observer.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// event handler 
        /// </summary>
        /// <param name="sender">the object raising the event</param>
        /// <param name="e">the event arguments</param>
        private void NumericUpDownSpacing_ValueChanged(object sender, System.EventArgs e)
        {
            // The set is read fresh, so any other fields changed elsewhere are kept and only the
            // spacing is overwritten.
            MotionOverlayFilter.ParameterSet filterParams = m_EntryMotionOverlayFilterParams.Get();
            // The spin box limits the value to 1..99, which always fits in a byte, so the cast
            // cannot wrap; for example, a box value of 12 stores ArrowSpacing 12.
            filterParams.ArrowSpacing = (byte)m_NumericUpDownSpacing.Value;
            
            // Writing the modified set back through Set is what makes the new spacing visible to
            // other observers of the entry.
            m_EntryMotionOverlayFilterParams.Set(filterParams);
            SubjectManager.Update(m_Observer);
        }

        /// <summary>
        /// Called, if Observer is notified about changes
        /// </summary>
        /// <param name="sender">the object raising the event</param>
        /// <param name="e">the event arguments</param>
        protected virtual void OnUpdateObserver(object sender, System.EventArgs e)
        {
            // The check limits the refresh to changes of this entry, so updates for unrelated
            // entries leave the spin box alone.
            if (m_Observer.HasEntryChanged(m_EntryMotionOverlayFilterParams))
            {
                MotionOverlayFilter.ParameterSet filterParams = m_EntryMotionOverlayFilterParams.Get();
                // If the spin box raises ValueChanged for this assignment, the handler writes the
                // same spacing back into the entry.
                m_NumericUpDownSpacing.Value = filterParams.ArrowSpacing;
            }
        }
    }
}
