/*
 * Holds the quantification export settings as one process-wide instance that is persisted through
 * the ParameterSafe archive: the last save location and the CVSExportInENEncoding flag.
 * OnSerialize writes and reads both values. Reset restores their defaults.
 */
using System;
using System.IO;

using SoftwarePatterns;
using CommonDataStructures;

namespace Quantification
{
	public class	ParameterSafe_QuantificationExport : ParameterSafe
	{

		public string LastSaveFile
		{
			get
			{
				// On every read, a stored value that is not an existing directory is replaced by
				// the default save path, so callers get that path instead of a missing location.
				if(!Directory.Exists(m_LastSaveFile))
					m_LastSaveFile = AppEnvironment.GetDefaultSavePath();
				return m_LastSaveFile;
			}
			set
			{
				m_LastSaveFile = value;
			}
		}

		public bool CVSExportInENEncoding
		{
			get
			{
				return m_bCVSExportInENEncoding;
			}
			set
			{
				m_bCVSExportInENEncoding = value;
			}
		}

		private string m_LastSaveFile = null;
		private bool m_bCVSExportInENEncoding = false;

		private ParameterSafe_QuantificationExport() 
			: 
			base( default(ParameterSafe.ESystem), "Quantification", "Export")
		{
		}

		public static ParameterSafe_QuantificationExport Instance 
		{ 
			get 
			{ 
				return m_Instance; 
			}
		}
        public override void OnSerialize(ParameterSafeArchive ar)
        {
            // A version other than 1 is only traced, and both parameters are still serialized.
            if (ar.SerializeAndCheckVersion(1) != 1)
            {
                DebugSystem.Trace("Wrong Version in " + GetType().ToString() + "::OnSerialize\r\n");
            }
            ar.SerializeParam("LastSaveDirectory", ref m_LastSaveFile);
            ar.SerializeParam("CVSExportInENEncoding", ref m_bCVSExportInENEncoding);

            // After loading, a saved directory that no longer exists falls back to the default
            // path.
            if (!ar.IsStoring && !Directory.Exists(m_LastSaveFile))
            {
                m_LastSaveFile = AppEnvironment.GetDefaultSavePath();
            }
        }
        public override void Reset()
        {
            m_LastSaveFile = AppEnvironment.GetDefaultSavePath();
			m_bCVSExportInENEncoding = false;
		}

		private static ParameterSafe_QuantificationExport m_Instance = new ParameterSafe_QuantificationExport();
	}
}
