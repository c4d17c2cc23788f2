using System;
using System.Windows.Forms;

using VelmeTro.Win32;

namespace RALVONOTools
{
	/// <summary>
	/// Stops and restarts the painting of a control (WM_SETREDRAW), so that a control whose
	/// content is rebuilt is painted once, when it is complete.
	/// </summary>
	public static class ControlHelper
	{
		#region Constants

		private const int WM_SETREDRAW = 0x000B;

		#endregion // Constants

		#region Public Methods

		/// <summary>
		/// The control is not painted until ResumeDrawing; a control without a window handle has
		/// nothing to suspend.
		/// </summary>
		public static void SuspendDrawing(Control Control)
		{
			if (Control.IsHandleCreated)
			{
				WindowsAPI.SendMessage(Control.Handle, WM_SETREDRAW, 0, 0);
			}
		}

		/// <summary>
		/// Paints the control again, at once and with all its children.
		/// </summary>
		public static void ResumeDrawing(Control Control)
		{
			if (Control.IsHandleCreated)
			{
				WindowsAPI.SendMessage(Control.Handle, WM_SETREDRAW, 1, 0);
			}
			Control.Refresh();
		}

		#endregion // Public Methods
	}
}
