namespace LASLife.TabPages
{
	/// <summary>
	/// The tool-side tab control of the FLIM wizard: experiments, acquire and the FLIM setup page,
	/// which shows the modules of the current FLIM step. One instance is shared by all FLIM pages;
	/// it starts on the setup page.
	/// </summary>
	public class TabControlFLIM : TabControlStepBase
	{
		private static TabControlFLIM m_Instance = null;

		private TabPageAcquisition m_TabPageAcquisition;
		private TabPageSetupFLIM m_TabPageSetupFLIM;

		/// <summary>
		/// Created on first use; not thread safe, so first access must come from the UI thread.
		/// </summary>
		public static TabControlFLIM Instance
		{
			get
			{
				if (m_Instance == null)
				{
					m_Instance = new TabControlFLIM(false);
				}
				return m_Instance;
			}
		}

		public TabControlFLIM(bool bRegister)
			: base("TabControlFLIM", bRegister)
		{
			m_TabPageAcquisition = new TabPageAcquisition(false);
			AddContentPage("TabPageAquire", "Acquire", m_TabPageAcquisition);
			m_TabPageSetupFLIM = new TabPageSetupFLIM();
			AddContentPage("TabPageSetup", "Setup", m_TabPageSetupFLIM);
			SelectedIndex = 2;
		}

		/// <summary>
		/// The page with the FLIM setup modules.
		/// </summary>
		public TabPageSetupFLIM TabPageSetupFLIM
		{
			get { return m_TabPageSetupFLIM; }
		}
	}
}
