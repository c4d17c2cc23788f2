using System;

namespace CommonDataStructures.AppSettings
{
	/// <summary>
	/// Settings of where the user data are kept.
	/// </summary>
	public class UpdateAppSettings
	{
		/// <summary>
		/// How the user data path is found; the names are the types the diversion file stores (see
		/// AppEnvironment.EvalDiversionFile).
		/// </summary>
		public enum SearchModeEnum
		{
			/// <summary>
			/// The default folder.
			/// </summary>
			None,
			/// <summary>
			/// Searched on the drives (e.g. a USB stick) that hold a "LAS AF" user folder.
			/// </summary>
			AutoSearch,
			/// <summary>
			/// The Windows user's home folder.
			/// </summary>
			WinNTUser,
			/// <summary>
			/// A folder chosen by the user.
			/// </summary>
			Free
		}
	}
}
