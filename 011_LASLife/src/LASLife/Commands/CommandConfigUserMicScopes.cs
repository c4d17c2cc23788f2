using SoftwarePatterns;
using System;
using LASLife.GUI;


namespace GUISubject.ParameterSafes
{
	/// <summary>
	/// Parameter safe for the user's help settings.
	/// </summary>
	public class ParameterSafe_ConfigUserHelpCommands : ParameterSafe
	{
		private static ParameterSafe_ConfigUserHelpCommands m_Instance = new ParameterSafe_ConfigUserHelpCommands();
		protected GUISubjectNode				m_GUISubject = null;
		


		/// <summary>
		/// Private constructor of the singleton.
		/// </summary>
		private	ParameterSafe_ConfigUserHelpCommands() : base( ParameterSafe.ESystem.eAllSystems, "User", "Help")
		{
		}


		/// <summary>
		/// Returns the static instance of the parameter safe class.
		/// </summary>
		public static ParameterSafe_ConfigUserHelpCommands Instance
		{
			get { return m_Instance; }
		}


		/// <summary>
		/// Serializes the help language selection.
		/// </summary>
		/// <param name="ar"></param>
		public override void OnSerialize(ParameterSafeArchive ar)
		{
			// A version mismatch is only traced; serialization continues with the same fields.
			if ( ar.SerializeAndCheckVersion(1) != 1)
				DebugSystem.Trace("Wrong Version in " + this.GetType().ToString() + "::OnSerialize\r\n");

			// The subject is fetched on every serialize call rather than stored at construction.
			m_GUISubject	= GUISubjectNode.Instance;

			// Persistant data of m_HelpLanguageID from GUI_Subjects
			int itemno	= (int)m_GUISubject.HelpLanguageID.Get();
			ar.SerializeParam( "HelpLanguageItem", ref itemno);
			// Set runs in both directions, so on save it writes back the same value that was just
			// read.
			m_GUISubject.HelpLanguageID.Set(itemno);
		}
	}

	//-------------------------------------------------------------------------------------------

	/// <summary>
	/// Parameter safe for the user's manual microscope options.
	/// </summary>
	public class ParameterSafe_ConfigUserManualMicOptionsCommands : ParameterSafe
	{
		private static ParameterSafe_ConfigUserManualMicOptionsCommands m_Instance = new ParameterSafe_ConfigUserManualMicOptionsCommands();
		protected GUISubjectNode				m_GUISubject = null;


		/// <summary>
		/// Private constructor of the singleton.
		/// </summary>
		private	ParameterSafe_ConfigUserManualMicOptionsCommands() : base( ParameterSafe.ESystem.eAllSystems, "User", "ManualMicOptions")
		{
		}


		/// <summary>
		/// Returns the static instance of the parameter safe class.
		/// </summary>
		public static ParameterSafe_ConfigUserManualMicOptionsCommands Instance
		{
			get { return m_Instance; }
		}


		/// <summary>
		/// Serializes the manual microscope message box option.
		/// </summary>
		/// <param name="ar"></param>
		public override void OnSerialize(ParameterSafeArchive ar)
		{
			if ( ar.SerializeAndCheckVersion(1) != 1)
				DebugSystem.Trace("Wrong Version in " + this.GetType().ToString() + "::OnSerialize\r\n");

			m_GUISubject	= GUISubjectNode.Instance;
		
			// Persistant data of ManualMicOptionShowMessageBox from GUI_Subjects
			bool showmessage	= (bool)m_GUISubject.ManualMicOptionShowMessageBox.Get();
			ar.SerializeParam( "ShowMessageBox", ref showmessage);
			// Writing back after SerializeParam is what applies a loaded value to the GUI subject.
			m_GUISubject.ManualMicOptionShowMessageBox.Set(showmessage);
		}
	}
}
