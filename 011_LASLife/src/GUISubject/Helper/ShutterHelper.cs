using BRABETIX;
using HWServerConnection;
using SoftwarePatterns;

namespace GUISubject.Helper
{
	/// <summary>
	/// Finds the shutter of a light source among the shutters of the confocal beam path
	/// (ServerStateNode_Root.Instance.Confocal.ShutterList) and hands out its entries. A light
	/// source without a shutter gives null entries.
	/// </summary>
	public static class ShutterHelper
	{
		#region Public Methods

		/// <summary>
		/// Whether the system can open and close the shutter of the light source; null when the
		/// light source has no shutter.
		/// </summary>
		public static ITSubjectEntryReadOnly<bool> GetShutterCanDo(ELightSourceQualifier LightSourceQualifier)
		{
			ServerStateNode_Shutter shutter = GetShutter(LightSourceQualifier);
			return (shutter == null) ? null : shutter.CanDoShutter;
		}

		/// <summary>
		/// Whether the shutter of the light source is open; setting it opens or closes the shutter.
		/// Null when the light source has no shutter.
		/// </summary>
		public static ITSubjectEntry<bool> GetShutterActive(ELightSourceQualifier LightSourceQualifier)
		{
			ServerStateNode_Shutter shutter = GetShutter(LightSourceQualifier);
			return (shutter == null) ? null : shutter.IsShutterActive;
		}

		/// <summary>
		/// Whether something (an interlock, a running scan) keeps the shutter of the light source
		/// closed; null when the light source has no shutter.
		/// </summary>
		public static ITSubjectEntryReadOnly<bool> GetShutterBlocked(ELightSourceQualifier LightSourceQualifier)
		{
			ServerStateNode_Shutter shutter = GetShutter(LightSourceQualifier);
			return (shutter == null) ? null : shutter.IsShutterBlocked;
		}

		/// <summary>
		/// True when the light source has a shutter and the system can switch it.
		/// </summary>
		public static bool CanDoShutter(ELightSourceQualifier LightSourceQualifier)
		{
			ITSubjectEntryReadOnly<bool> canDo = GetShutterCanDo(LightSourceQualifier);
			return canDo != null && canDo.Value;
		}

		#endregion // Public Methods
		#region Private Methods

		/// <summary>
		/// The first shutter of the beam path that belongs to the light source, or null.
		/// </summary>
		private static ServerStateNode_Shutter GetShutter(ELightSourceQualifier LightSourceQualifier)
		{
			foreach (ServerStateNode_Shutter shutter in ServerStateNode_Root.Instance.Confocal.ShutterList)
			{
				if (shutter.LightSourceQualifier.Value == (int)LightSourceQualifier)
				{
					return shutter;
				}
			}
			return null;
		}

		#endregion // Private Methods
	}
}
