using System;
using System.IO;
using SoftwarePatterns;
using CommonDataStructures;

namespace GUISubject.ParameterSafes
{
	/// <summary>
	/// Stored user settings of the image and event list property pages: the folder they were
	/// last saved to.
	/// </summary>
	public class ParameterSafe_ImageParameters : ParameterSafe
	{
		private static ParameterSafe_ImageParameters m_Instance = new ParameterSafe_ImageParameters();
		private string m_LastSaveDirectory;

		private ParameterSafe_ImageParameters() : base(ParameterSafe.ESystem.eAllSystems, "ImageParameters", "Save")
		{
		}

		public static ParameterSafe_ImageParameters Instance
		{
			get { return m_Instance; }
		}

		/// <summary>
		/// Falls back to the default save path when the stored folder does not exist.
		/// </summary>
		public string LastSaveDirectory
		{
			get
			{
				if (m_LastSaveDirectory == null || !Directory.Exists(m_LastSaveDirectory))
					m_LastSaveDirectory = AppEnvironment.GetDefaultSavePath();
				return m_LastSaveDirectory;
			}
			set { m_LastSaveDirectory = value; }
		}

		public override void OnSerialize(ParameterSafeArchive ar)
		{
			if (ar.SerializeAndCheckVersion(1) != 1)
				DebugSystem.Trace("Wrong Version in " + GetType().ToString() + "::OnSerialize\r\n");
			ar.SerializeParam("LastSaveDirectory", ref m_LastSaveDirectory);
		}

		public override void Reset()
		{
			m_LastSaveDirectory = AppEnvironment.GetDefaultSavePath();
		}
	}
}
