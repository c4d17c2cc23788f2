using System;
using System.IO;
using System.Windows.Forms;

namespace VelmeTro.GUI
{
	/// <summary>
	/// Where the help files lie and in which language they are shown; the application sets both
	/// once at start and when the user picks another help language.
	/// </summary>
	public static class HelpState
	{
		private static string	s_HelpPath = string.Empty;
		private static int		s_nLanguageID = 0;

		/// <summary>
		/// The folder of the help files.
		/// </summary>
		public static string HelpPath
		{
			get { return s_HelpPath; }
			set { s_HelpPath = value == null ? string.Empty : value; }
		}

		/// <summary>
		/// The language of the help; the files of a language lie in a sub folder named by its id.
		/// </summary>
		public static int LanguageID
		{
			get { return s_nLanguageID; }
			set { s_nLanguageID = value; }
		}
	}

	/// <summary>
	/// Shows one page of the help: Link chooses the page (a file of the help folder) or a part of
	/// the help (contents, index, ...), Show opens it.
	/// </summary>
	public class LMSHelp
	{
		#region Attributes
		private string			m_Topic = null;
		private HelpNavigator	m_Navigator = HelpNavigator.TableOfContents;
		#endregion

		/// <summary>
		/// The folder of the help in the current language: the language's sub folder of
		/// HelpState.HelpPath when there is one, else HelpState.HelpPath itself.
		/// </summary>
		public static string GetHelpPath()
		{
			string strLanguagePath = Path.Combine(HelpState.HelpPath, HelpState.LanguageID.ToString());
			return Directory.Exists(strLanguagePath) ? strLanguagePath : HelpState.HelpPath;
		}

		/// <summary>
		/// Links the help to a page, given as the name of its file in the help folder.
		/// </summary>
		public void Link(string strTopic)
		{
			m_Topic = strTopic;
			m_Navigator = HelpNavigator.Topic;
		}

		/// <summary>
		/// Links the help to a part of it: contents, index, search.
		/// </summary>
		public void Link(HelpNavigator navigator)
		{
			m_Topic = null;
			m_Navigator = navigator;
		}

		/// <summary>
		/// Opens the linked page, or the linked part of the help.
		/// </summary>
		public void Show()
		{
			if (m_Topic != null)
				Help.ShowHelp(null, Path.Combine(GetHelpPath(), m_Topic));
			else
				Help.ShowHelp(null, GetHelpPath(), m_Navigator);
		}
	}
}
