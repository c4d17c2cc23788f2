/*
 * Selects which part of the GUI is disabled: all, the main window or the viewer.
 */
using GUISubject;

using LASAF.Common;
using SoftwarePatterns;

namespace LASLife.GUI
{
	public enum GUIDisableMode
	{
		eAll			= 0x00,
		eMainWindow		= 0x01,
		eViewer			= 0x02
	}
}
