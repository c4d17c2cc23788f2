using Microsoft.Win32;

namespace VelmeTro.InternetUpdate
{
	/// <summary>
	/// Link to what the installer registered for the products on this machine.
	/// </summary>
	public class UpdaterLink
	{
		/// <summary>
		/// The key under HKEY_LOCAL_MACHINE that holds one sub key per installed product, named
		/// after the product, with the installed version in its value DisplayVersion.
		/// </summary>
		private const string m_strUninstallKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\";

		/// <summary>
		/// The version the installer registered for the product; an empty string when none is
		/// registered.
		/// </summary>
		public static string FindRegisteredVersion(string strProduct)
		{
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(m_strUninstallKey + strProduct))
			{
				if (key == null)
					return string.Empty;
				object version = key.GetValue("DisplayVersion");
				return (version == null) ? string.Empty : version.ToString();
			}
		}
	}
}
