using System.Collections;
using BRABETIX;
using HWServerConnection;

namespace GUISubject.Helper
{
	/// <summary>
	/// Finds lasers of the confocal system (ServerStateNode_Root.Instance.Confocal.LaserList) by
	/// their light source and by the AOTF that modulates them.
	/// </summary>
	public static class LaserNodeHelper
	{
		/// <summary>
		/// The lasers whose beam goes through an AOTF of the given kind.
		/// </summary>
		public static IList GetLaserNodes(EAotfQualifier AotfQualifier)
		{
			ArrayList lightSources = new ArrayList();
			foreach (ServerStateNode_AOTF aotf in ServerStateNode_Root.Instance.Confocal.AOTFList)
			{
				if (aotf.AOTFeType.Value == (int)AotfQualifier)
				{
					lightSources.Add(aotf.LightSourceQualifier.Value);
				}
			}
			ArrayList lasers = new ArrayList();
			foreach (ServerStateNode_Laser laser in ServerStateNode_Root.Instance.Confocal.LaserList)
			{
				if (lightSources.Contains(laser.LightSourceQualifier.Value))
				{
					lasers.Add(laser);
				}
			}
			return lasers;
		}

		/// <summary>
		/// The first laser of the light source; null when the system has none.
		/// </summary>
		public static ServerStateNode_Laser GetSingleLaserNode(ELightSourceQualifier LightSourceQualifier)
		{
			foreach (ServerStateNode_Laser laser in ServerStateNode_Root.Instance.Confocal.LaserList)
			{
				if (laser.LightSourceQualifier.Value == (int)LightSourceQualifier)
				{
					return laser;
				}
			}
			return null;
		}

		/// <summary>
		/// False when the laser of the light source that emits the wavelength (nm) is switched
		/// off; a line that no laser of the light source covers stays usable.
		/// </summary>
		public static bool LaserLineEnabled(int WaveLength, ELightSourceQualifier LightSourceQualifier)
		{
			foreach (ServerStateNode_Laser laser in ServerStateNode_Root.Instance.Confocal.LaserList)
			{
				if (laser.LightSourceQualifier.Value != (int)LightSourceQualifier)
				{
					continue;
				}
				bool bEmits = laser.Wavelength.Value == WaveLength
					|| (laser.WavelengthMin.Value <= WaveLength && WaveLength <= laser.WavelengthMax.Value);
				if (bEmits)
				{
					return laser.PowerState.Value;
				}
			}
			return true;
		}

		/// <summary>
		/// True when the system has a white light laser.
		/// </summary>
		public static bool WhiteLightCheck()
		{
			return GetSingleLaserNode(ELightSourceQualifier.LSQUAL_LASER_WLL) != null;
		}
	}
}
