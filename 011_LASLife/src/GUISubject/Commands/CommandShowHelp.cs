using System;
using System.Windows.Forms;
using SoftwarePatterns;
using VelmeTro.GUI;

namespace GUISubject.Commands
{
	/// <summary>
	/// Opens the online help: at a page when one is given, else at the given part of the help
	/// (contents, index, search).
	/// </summary>
	public class CommandShowHelp : Command
	{
		private string m_Nav;
		private int m_HNav;

		/// <param name="Nav">file name of the help page; null or empty for none</param>
		/// <param name="HNav">the part of the help as a System.Windows.Forms.HelpNavigator value</param>
		public CommandShowHelp(string Nav, int HNav)
		{
			m_Nav = Nav;
			m_HNav = HNav;
		}

		protected override bool DoCommand()
		{
			LMSHelp help = new LMSHelp();
			if (!string.IsNullOrEmpty(m_Nav))
			{
				help.Link(m_Nav);
			}
			else
			{
				help.Link((HelpNavigator)m_HNav);
			}
			help.Show();
			return true;
		}
	}
}
