using System;
using System.Collections.Generic;
using VelmeTro.ApplicationWizard;
using LASLife;
using GUILogic.Wizard;
using VelmeTro.GUI;
using LASAF.GUI;
using System.Windows.Forms;
using LASLife.TabPages;
using GUILogic;

namespace LASLife.FLIM 
{
	/// <summary>
	/// Wizard page hosting the FLIM tab
	/// </summary>
	public class FLIMPage : RALVONOWizardStepPage
	{

        /// <summary>
        /// Adds the FLIM tab into the left side of the wizard
        /// </summary>
        protected void AddFLIMTab()
        {
            try
            {
                // TabControlFLIM is a single shared instance, so it is added only when this panel
                // does not already hold it.
                if (!m_PanelLeft.Contains(TabControlFLIM.Instance))
                {
                    TabControlFLIM.Instance.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
                    TabControlFLIM.Instance.Dock = DockStyle.Fill;
                    // The left panel width follows the FLIM tab, the same way AddAcquireTab sizes
                    // it for the acquire tab.
                    m_PanelLeft.Width = TabControlFLIM.Instance.Width;
                    m_PanelLeft.Controls.Add(TabControlFLIM.Instance);
                }
            }
            catch (Exception ex)
            {
                SoftwarePatterns.DebugTracer tracer = new SoftwarePatterns.DebugTracer();
                tracer.Write(ex);
                tracer.Trace();
            }
        }
        /// <summary>
        /// Removes content from the GUI
        /// </summary>
        protected override void RemoveContent()
        {
            // The base removal runs first, then the FLIM tab is also taken out so it is not
            // disposed with this page; unlike the base class, this removal has no exception
            // handling.
            base.RemoveContent();
            m_PanelLeft.Controls.Remove(TabControlFLIM.Instance);
        }
	}
}
