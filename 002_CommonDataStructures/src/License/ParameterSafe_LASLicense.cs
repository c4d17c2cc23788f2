using System;

namespace CommonDataStructures.License
{
	/// <summary>
	/// The licence the program runs with, as LicenseHelper.GetActiveLicense hands it out. It keeps
	/// nothing of its own: every answer is read from the licences on the CodeMeter boxes, so
	/// without a box (and in the free version) every product is unlicensed.
	/// </summary>
	public class ParameterSafe_LASLicense
	{
		#region Fields
		/// <summary>
		/// Name of the licence key (entry of the firm code on a box) that puts the secured folder
		/// under the protection.
		/// </summary>
		private const string m_SecuredFolderKey = "SecuredFolder";
		#endregion

		#region Public
		/// <summary>
		/// True while the licence of the product is held on a box.
		/// </summary>
		public bool IsValidLicense(EProductCode ProductCode)
		{
			return LMSLicense.GetCachedLicense((uint)ProductCode).IsValid();
		}

		/// <summary>
		/// True when a box holds the secured folder key: then experiments outside the permitted
		/// paths open only with their password (see ParameterSafe_LASProtection).
		/// </summary>
		public bool HasSecuredFolder
		{
			get { return MainLicenseChecker.HasLicenseKey(m_SecuredFolderKey); }
		}
		#endregion
	}
}
