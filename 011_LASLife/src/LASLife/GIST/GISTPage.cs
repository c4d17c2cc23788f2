using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LASLife.GIST
{
	public class GISTPage : LASAF.GUI.RALVONOWizardStepPage
	{
		/// <summary>
		/// call from derived class to add the GIST tab panel.
		/// </summary>
		protected void AddGISTTab()
		{

			try
			{
				// The tab control is a single shared instance, so it is added only once even if
				// this is called repeatedly.
				if(!m_PanelLeft.Contains(LASLife.TabPages.TabControlGIST.Instance))
				{
					LASLife.TabPages.TabControlGIST.Instance.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
					LASLife.TabPages.TabControlGIST.Instance.Dock   = DockStyle.Fill;
					// Width is taken before docking fills the panel, so the panel is sized to the
					// tab control's own width.
					m_PanelLeft.Width                          = LASLife.TabPages.TabControlGIST.Instance.Width;
					m_PanelLeft.Controls.Add(LASLife.TabPages.TabControlGIST.Instance);
				}
			}
			catch(Exception Ex)
			{
				SoftwarePatterns.DebugTracer d = new SoftwarePatterns.DebugTracer();
				d.Write (Ex);
				d.Trace ();
			}
		}




		/// <summary>
		/// Call from derived class when needed to remove the GIST panel
		/// </summary>
		protected override void RemoveContent ()
		{
			base.RemoveContent ();

			try
			{
				// Removing a control that is not in the collection does nothing, so this may run
				// even if the tab was never added.
				m_PanelLeft.Controls.Remove(LASLife.TabPages.TabControlGIST.Instance);
			}
			catch(Exception Ex)
			{
				SoftwarePatterns.DebugTracer d = new SoftwarePatterns.DebugTracer();
				d.Write (Ex);
				d.Trace ();
			}
		}
	}
}
