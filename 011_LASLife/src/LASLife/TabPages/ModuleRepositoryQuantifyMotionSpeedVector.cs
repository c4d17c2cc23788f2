using System;
using System.Drawing;
using System.Windows.Forms;
using GUISubject;
using SoftwarePatterns;
using LASLife.Modules;
using Quantification;
using VelmeTro.GUI;

namespace LASLife.TabPages
{

    /// <summary>
    /// This is the control where the main control elements are placed onto.
    /// </summary>
    public class ModuleRepositoryQuantifyMotionSpeedVector : RALVONOControlPanelContainer
    {
        ///<summary>
        ///observer that gets informed of needed GUI actions
        ///</summary>
        private IObserver m_Observer;
        private ModuleQuantifyMotionChartDisplay m_ModuleMotionChart;
        /// <summary>
        /// Records whether the constructor registered with the GUIManager, so Dispose unregisters
        /// only in that case and the register and unregister calls stay paired.
        /// </summary>
        private bool m_bRegisterGUIManager;

        /// <summary>
        /// Constructor GUI
        /// </summary>
        public ModuleRepositoryQuantifyMotionSpeedVector(bool bRegister)
        {
            // Container settings
            this.Name = "ModuleRepositoryQuantifyMotionSpeedVector";
            this.Dock = DockStyle.Fill;

            // register at GUIManager
            m_bRegisterGUIManager = bRegister;
            if (bRegister)
            {
                GUI.GUIManager.Instance().RegisterGUIElement(this);
            }

            AutomaticCollapsing = true;
            //Chart module is always needed, therefore instanciate:
            CreateModules();
            // Also need to be able to update during runtime, therefore observer:
            // 1. Create observer:
            m_Observer = SubjectManager.CreateObserver("ModuleRepositoryQuantifyMotionSpeedVector");
            // The handler is attached before Register, so any update raised once the observer is
            // registered already reaches OnUpdateObserver.
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
            // 2. register
            m_Observer.Register(GUISubjectNode.Instance.QuantifyTabControlType);
        }
        protected override void Dispose(bool disposing)
        {
            // The observer is disposed on both the disposing and the finalizer path, and only the
            // GUIManager unregistration is limited to disposing.
            if (m_Observer != null) m_Observer.Dispose();
            if (disposing && m_bRegisterGUIManager)
            {
                GUI.GUIManager.Instance().UnRegisterGUIElement(this);
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Performs the actual updating of subjects to observers.
        /// </summary>
        /// <remarks>
        /// Since it is an event here the sending object instance is also provided
        /// </remarks>
        /// <param name="sender">the sending object instance</param>
        /// <param name="e">additional event information</param>
        private void OnUpdateObserver(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// creates the needed GUI elements
        /// </summary>
        protected void CreateModules()
        {
            Quantification.IQuantificationResults res = QuanificationLogic.Instance.SpeedResults;
            // Both the results and the entries come from the QuanificationLogic singleton, so the
            // range-marker setting below is applied to that shared entries object.
            ChartSubjectEntries entries = QuanificationLogic.Instance.QuantifyEntries.MotionVectorSpeedEntries;

            //disables zoom button                        
            entries.CanDoRangeMarkerEntry.Set(false);

            m_ModuleMotionChart = new ModuleQuantifyMotionChartDisplay(res, entries, "QuantifySpeedDistribution");
            m_ModuleMotionChart.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            m_ModuleMotionChart.CaptionLine = true;
            m_ModuleMotionChart.Location = new Point(8, 8);
            // The initial size leaves an 8-pixel border on every side: the width and height each
            // lose 16, and the location is offset by 8.
            m_ModuleMotionChart.Size = new Size(this.Width - 16, this.Height - 16);
            m_ModuleMotionChart.Floating = false;
            m_ModuleMotionChart.Visible = true;
            m_ModuleMotionChart.Text = "Speed Distribution";
            this.Controls.Add(m_ModuleMotionChart);
        }

        /// <summary>
        /// Re-applies the same 8-pixel margin on every resize, so the chart tracks the panel while
        /// docked with Fill. For example, a 400x300 panel gives a 384x284 chart at (8,8).
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            m_ModuleMotionChart.Location = new Point(8, 8);
            m_ModuleMotionChart.Size = new Size(this.Width - 16, this.Height - 16);
        }
    }
}
