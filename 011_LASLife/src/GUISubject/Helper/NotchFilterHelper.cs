using System.Collections;
using System.Text.RegularExpressions;
using HWServerConnection;

namespace GUISubject.Helper
{
	/// <summary>
	/// Reads the laser lines of the notch filter in the beam path
	/// (ServerStateNode_Root.Instance.Confocal.HWParameter.NotchFilterWheel2). A notch filter is
	/// named after the lines it blocks (for example "NF 488/561/633"), so the lines are the
	/// wavelengths written in the name of the filter at the wheel's current slot.
	/// </summary>
	public static class NotchFilterHelper
	{
		#region Constants

		/// <summary>
		/// Shortest and longest line (nm) the white light laser can emit.
		/// </summary>
		private const int WLL_WAVELENGTH_MIN = 470;
		private const int WLL_WAVELENGTH_MAX = 670;

		#endregion // Constants
		#region Public Methods

		/// <summary>
		/// The lines (int, nm, in the order of the filter name) of the current notch filter that
		/// the white light laser can emit; null when the system has no notch filter wheel or the
		/// current slot holds no filter.
		/// </summary>
		public static ArrayList GetFilterWavelengthListForWLL()
		{
			ServerStateNode_NotchFilterWheel2 wheel = ServerStateNode_Root.Instance.Confocal.HWParameter.NotchFilterWheel2;
			if (!wheel.CanDo.Value)
			{
				return null;
			}

			// The filters are listed in slot order, starting at slot 0.
			int nSlot = wheel.CurrentSlotPosition.Value;
			int i = 0;
			foreach (ServerStateNode_Filter filter in wheel)
			{
				if (i++ == nSlot)
				{
					return GetWavelengthsForWLL(filter.FilterName.Value);
				}
			}
			return null;
		}

		#endregion // Public Methods
		#region Private Methods

		/// <summary>
		/// Every number in the filter name that lies in the emission range of the white light
		/// laser, each once.
		/// </summary>
		private static ArrayList GetWavelengthsForWLL(string sFilterName)
		{
			ArrayList wavelengths = new ArrayList();
			foreach (Match match in Regex.Matches(sFilterName ?? "", @"\d+"))
			{
				int nWavelength;
				if (int.TryParse(match.Value, out nWavelength) &&
					nWavelength >= WLL_WAVELENGTH_MIN && nWavelength <= WLL_WAVELENGTH_MAX &&
					!wavelengths.Contains(nWavelength))
				{
					wavelengths.Add(nWavelength);
				}
			}
			return wavelengths;
		}

		#endregion // Private Methods
	}
}
