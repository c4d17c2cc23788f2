using System;

namespace VelmeTro.ApplicationWizard
{
	/// <summary>
	/// A wizard without the overview step: its first step is the first page added. Pages are
	/// added with their step title, description, title and step number (one page may stand for
	/// several steps), and can be taken out again.
	/// </summary>
	public class RALVONOWizardControlNoOverview : RALVONOWizardControl
	{
		public RALVONOWizardControlNoOverview()
		{
			// The wizard shows the overview as step 1 on creation; this one has none.
			m_stepIndicatorBar.RemoveItem(m_OverviewPage.StepNumber);
			m_stepPanel.Controls.Remove(m_OverviewPage);
		}

		/// <summary>
		/// Adds the page as step nStepNumber (counted from 1) with its step title (shown on the
		/// step's tab), description and title.
		/// </summary>
		public void AddPage(BasePage page, string stepTitle, string description, string title, int nStepNumber)
		{
			// A page already in the wizard may stand for a further step (a placeholder until the
			// step's own page comes): the step gets its tab and its title leads to that page.
			if (m_pages.ContainsValue(page))
			{
				AddFlowbarItem(stepTitle, nStepNumber);
				m_pages.Add(stepTitle, page);
				return;
			}
			page.StepTitle = stepTitle;
			page.Description = description;
			page.Title = title;
			// AddPage puts the page one step after the number it has.
			page.StepNumber = nStepNumber - 1;
			AddPage(page);
		}

		/// <summary>
		/// Takes the page out of the wizard: its step, its tab and its place on the screen.
		/// </summary>
		public void RemovePage(BasePage page, string stepTitle, int nStepNumber)
		{
			m_pages.Remove(stepTitle);
			m_stepIndicatorBar.RemoveItem(nStepNumber);
			m_stepPanel.Controls.Remove(page);
			m_OverviewPage.Controls.Remove(page.ContentsEntry);
			page.Owner = null;
		}
	}
}
