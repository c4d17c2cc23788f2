using System;
using GUISubject;
using System.Windows.Forms;
using LASAF.Common;
using CommonDataStructures;
using SoftwarePatterns;


namespace LASLife.WPSWizard
{
    /// <summary>
    /// Enum describes the various control components.
    /// </summary>
    public enum ZControl
    {
        ZCurrent = 0x00,
        ZWide = 0x01
    }

	/// <summary>
	/// Enum represents the status of SlideEditorLayout elements.
	/// </summary>
	public enum SlideEditorFieldStatus
	{
		/// <summary>
		/// Values start at 1, so a default-initialised field of 0 matches none of them.
		/// </summary>
		Enabled				= 0x01,
		EnabledSelected		= 0x02,
		Disabled			= 0x03,
		DisabledSelected	= 0x04
	}
}
