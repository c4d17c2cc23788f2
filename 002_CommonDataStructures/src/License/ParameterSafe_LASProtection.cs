using System;
using System.IO;

namespace CommonDataStructures.License
{
	/// <summary>
	/// The secured folder protection of the active licence, as LicenseHelper.GetActiveProtection
	/// hands it out. A path is permitted only while the released program's licence holds the
	/// secured folder key and the user has the access rights of the folder itself; the protection
	/// keeps no path of its own.
	/// </summary>
	public class ParameterSafe_LASProtection
	{
		#region Fields
		private ParameterSafe_LASLicense m_License;
		#endregion

		#region Constructor
		public ParameterSafe_LASProtection(ParameterSafe_LASLicense License)
		{
			m_License = License;
		}
		#endregion

		#region Public
		/// <summary>
		/// True when the folder Path may be used without a password: the licence protects a
		/// secured folder and the current user may read Path (and, with bWriteAccess, write to it).
		/// False without such a licence, for a missing folder and for one the user may not access.
		/// </summary>
		public bool CheckPermissionSecurePath(string Path, bool bWriteAccess)
		{
			if (!m_License.IsValidLicense(EProductCode.eLasRelease) || !m_License.HasSecuredFolder)
				return false;
			if (Path == null || !Directory.Exists(Path))
				return false;
			try
			{
				Directory.GetFileSystemEntries(Path);
				if (bWriteAccess)
				{
					string sProbe = System.IO.Path.Combine(Path, "____TestLASAF73_.tmp");
					File.WriteAllText(sProbe, "");
					File.Delete(sProbe);
				}
				return true;
			}
			catch (UnauthorizedAccessException)
			{
				return false;
			}
			catch (IOException)
			{
				return false;
			}
		}
		#endregion
	}
}
