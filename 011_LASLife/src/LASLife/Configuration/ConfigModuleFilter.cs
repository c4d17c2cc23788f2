/*
 * Shows a filter-wheel control in a configuration module, from which a filter wizard can be
 * opened. CreateControls makes a subject named "ASIFilterWheelUI" with an integer
 * "CurrentFilterPos" entry that starts at 0. It passes that one entry to both the embedded
 * ModuleFilterWheel and every ASIFilterWizardForm opened through OnOpenWizard, so they work on the
 * same position value. Dispose releases that subject before the base dispose. RelocateTabControls
 * sizes the tab control and this module from the filter module's bottom edge.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using GUISubject;
using GUISubject.SubjectNodes;
using MacroInterface;
using LASLife.Configuration;

namespace LASLife.Configuration
{
	public class ConfigModuleFilter : ConfigBaseModule
	{
		protected LASLife.Modules.ModuleFilterWheel m_ModuleFilter;
		/// <summary>
		/// Created in CreateControls and shared with the module and with any wizard opened later.
		/// </summary>
		private SoftwarePatterns.ITSubjectEntry<int> m_CurrentFilterPos;
					
		protected SoftwarePatterns.ISubject m_Subject;
		
	    #region Constructor and Destructor + dispose

		public ConfigModuleFilter() : base()
		{
			// The handler is attached to the base observer, which is registered on the config
			// module data list; OnUpdateObserver currently has an empty body.
			m_Observer.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register(GUISubjectNode.Instance.ConfigModuleDataList);
		}

		protected override void Dispose( bool disposing )
		{
			// call base class
			if (m_Subject != null)
			{
				// m_Subject is set only in CreateControls, hence the null check.
				m_Subject.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Updates from subject nodes

		private void OnUpdateObserver(object sender, EventArgs e)
		{
		
		}
		#endregion

		#region Initialize module and create controls
		protected override void InitModule()
		{
			this.Text = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleFilter_ModuleText");
			this.Name = "ConfigModuleFilter";
			this.HelpIcon = true;
			base.HelpClicked += new EventHandler(ConfigModuleFilter_HelpClicked);
		}

		protected void InitDescriptionControls()
		{
			BottomLine = false;
			m_PictureBox.Image = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_Filter_enable");
			m_LabelHWIdentifier.Text = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleFilter_HWIdentifier");
			m_LabelHWDescription.Text = " ";
			m_LabelFWDescription.Text = "";
		}
		
		protected override void CreateControls()
		{
			m_Subject = SoftwarePatterns.SubjectManager.CreateSubject("ASIFilterWheelUI");
			m_CurrentFilterPos = m_Subject.CreateEntry<int>("CurrentFilterPos", 0);
			
			InitDescriptionControls();
			
			m_ModuleFilter = new LASLife.Modules.ModuleFilterWheel(m_CurrentFilterPos);
			m_ModuleFilter.SuspendLayout();
			m_ModuleFilter.Name = "ModuleFilter";
			m_ModuleFilter.CaptionLine = true;
			m_ModuleFilter.Text = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleFilter_ModuleFilterText");
			m_ModuleFilter.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_ModuleFilter.Location = new Point(20, 20);
			// Clicking the module's wizard button leads to OnOpenWizard.
			m_ModuleFilter.EventOpenWizardButtonClick += new System.EventHandler(OnOpenWizard);
			m_ModuleFilter.ShiftButtonsVisibility = false;
			m_ModuleFilter.ResumeLayout();
			m_TabPageBlank.Controls.Add(m_ModuleFilter);
		
		}

		protected override void RelocateTabControls()
		{
		    // Leaves 20 px of margin on each side of the blank tab page.
		    m_ModuleFilter.Width = m_TabPageBlank.Width - 40;
            // Sizes are assigned only when they differ, which avoids needless resizes. Example: a
            // module bottom of 300 gives a tab height of 350, and then a module height of the tab
            // bottom plus 40.
            if (m_TabControl.Height != m_ModuleFilter.Bottom + 50)
            {
                m_TabControl.Size = new Size(m_TabControl.Size.Width, m_ModuleFilter.Bottom + 50);
            }
            if (this.Height != m_TabControl.Bottom + 40)
            {
                this.Height = m_TabControl.Bottom + 40;
            }
		}

		private void OnOpenWizard(object sender, EventArgs e)
		{
			// Each click creates a new wizard, shown without blocking, that shares the current
			// filter-position entry.
			LASLife.ASIFilter.ASIFilterWizardForm Wizard = new LASLife.ASIFilter.ASIFilterWizardForm(m_CurrentFilterPos);
			Wizard.Show();
		}

		#endregion

	
		#region Handling of Help button click
		private void ConfigModuleFilter_HelpClicked(object sender, EventArgs e)
		{
			GUISubjectNode.Instance.HelpID.Set("ModuleFluorochromeWFCamera");						// set appropriate help page
			m_Observer.Update();
		}
		#endregion
	} // class ConfigModuleFilter
	
} // namespace LASLife.Configuration
