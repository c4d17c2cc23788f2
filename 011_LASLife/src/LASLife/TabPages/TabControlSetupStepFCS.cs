namespace LASLife.TabPages
{
	/// <summary>
	/// Tab control of the measurement setup step of the FCS wizard: the experiments page and the
	/// FCS setup page, which shows the modules of the current FCS step.
	/// </summary>
	public class TabControlSetupStepFCS : TabControlStepBase
	{
		private TabPageSetupFCS m_TabPageSetupFCS;

		public TabControlSetupStepFCS(bool bRegister)
			: base("TabControlSetupStepFCS", bRegister)
		{
			m_TabPageSetupFCS = new TabPageSetupFCS();
			AddContentPage("TabPageSetup", "Setup", m_TabPageSetupFCS);
		}

		/// <summary>
		/// The page with the FCS setup modules.
		/// </summary>
		public TabPageSetupFCS TabPageSetupFCS
		{
			get { return m_TabPageSetupFCS; }
		}
	}
}
