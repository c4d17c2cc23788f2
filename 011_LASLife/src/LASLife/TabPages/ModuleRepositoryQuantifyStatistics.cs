/*
 * Hosts one quantification statistics panel that fills the container with an 8 pixel margin, and
 * optionally registers itself with GUIManager. The registration choice is stored, so Dispose
 * undoes it only when it was made. An observer watches QuantifyTabControlType for the container's
 * lifetime and is disposed with it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.GUI;

using CommonDataStructures;
using LASLife.Modules;
using GUISubject;
using SoftwarePatterns;
using LASLife.GUI;





namespace LASLife.TabPages
{
    /// <summary>
    /// This control panel displays the quantification statistics module
    /// </summary>
    public class ModuleRepositoryQuantifyStatistics : RALVONOControlPanelContainer
	{
		private IObserver m_Observer;

		//Modules for the Module repository quantify
		private bool m_bRegisterGUIManager;//true -> do the registration, else do not
		private ModuleQuantifyStatisticsDisplay m_StatisticsDisplay;
        #region Constructors & MACRO generated overloaded methods
        //---------------------------------------------------------------------------------

        public ModuleRepositoryQuantifyStatistics(bool bRegister) : base()
		{
            Name = "ModuleRepositoryQuantifyStatistics";
            Dock = DockStyle.Fill;
			m_bRegisterGUIManager  = bRegister;
			
			// Registered only when bRegister is true; Dispose checks the stored flag and
			// unregisters exactly those instances.
			if (bRegister == true)
			{
                GUIManager.Instance().RegisterGUIElement(this);
			}
			AutomaticCollapsing = true;
			CreateModules();

			m_Observer = SubjectManager.CreateObserver("ModuleRepositoryQuantifyStatistics");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register(GUISubjectNode.Instance.QuantifyTabControlType);
		}
		#endregion

		#region GUI event handling

		protected override void Dispose(bool disposing)
		{
			if (m_Observer != null)
			{
				m_Observer.Dispose();
			}

			// Unregistration happens only on explicit disposal and only for instances that
			// registered in the constructor; the observer is disposed in both cases.
			if (disposing == true && m_bRegisterGUIManager == true)
			{
				GUIManager.Instance().UnRegisterGUIElement(this);
			}              

			base.Dispose(disposing);
		}
		#endregion

        #region Observer
        private void OnUpdateObserver(object sender, EventArgs e)
        {
            if (m_Observer.HasEntryChanged(GUISubjectNode.Instance.QuantifyTabControlType))
            {
                // The tab type is read into a local when the entry changes; nothing further is
                // done with it here.
                ETabControlQuantify eTabUsed = (ETabControlQuantify)GUISubjectNode.Instance.QuantifyTabControlType.Get();
            }
        }
        #endregion
		#region OnResize Event handling
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			//bound the control panels to the window
			m_StatisticsDisplay.Location = new System.Drawing.Point(8, 8);
			// Keeps an 8 pixel margin on every side: a 400 by 300 container gives a 384 by 284
			// display at (8, 8).
			m_StatisticsDisplay.Size = new System.Drawing.Size(Width-16, Height-16);			
		}
		#endregion

        #region Module creation and handling

		/// <summary>
		/// Create and place all Modules
		/// </summary>
        protected void CreateModules()
        {
            //Module for quantification statistics
            m_StatisticsDisplay = new ModuleQuantifyStatisticsDisplay();
            // Anchored top, left and right, yet OnResize also sets the height explicitly.
            m_StatisticsDisplay.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_StatisticsDisplay.CaptionLine = true;
            //Overview mode
            m_StatisticsDisplay.Location = new System.Drawing.Point(8, 8);
            // Uses the size at construction time; OnResize recomputes it whenever the container is
            // resized.
            m_StatisticsDisplay.Size = new System.Drawing.Size(Width - 16, Height - 16);
            m_StatisticsDisplay.Floating = false;
            m_StatisticsDisplay.Visible = true;
            //add the control panel to the tab page
            Controls.Add(m_StatisticsDisplay);
        }
        #endregion
    }
}
