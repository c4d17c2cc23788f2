using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace VelmeTro.Win32
{
	#region Structures and enumerations

	/// <summary>
	/// Win32 RECT: the edges of a rectangle in pixels.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct RECT
	{
		public int left;
		public int top;
		public int right;
		public int bottom;
	}

	/// <summary>
	/// Win32 POINT.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct POINT
	{
		public int x;
		public int y;
	}

	/// <summary>
	/// Win32 MSG: a message taken from a thread's message queue.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct MSG
	{
		public IntPtr	hwnd;
		public int		message;
		public IntPtr	wParam;
		public IntPtr	lParam;
		public int		time;
		public POINT	pt;
	}

	/// <summary>
	/// The window messages the library and its callers look for.
	/// </summary>
	public enum WindowMessages : int
	{
		WM_LBUTTONDOWN	= 0x0201,
		WM_LBUTTONUP	= 0x0202
	}

	/// <summary>
	/// Whether PeekMessage leaves the message it found in the queue or takes it out.
	/// </summary>
	public enum PeekMessageRemove : uint
	{
		PM_NOREMOVE	= 0x0000,
		PM_REMOVE	= 0x0001
	}

	#endregion

	/// <summary>
	/// The Win32 functions (user32, gdi32) the GUI library uses. On Windows each one calls the
	/// system; elsewhere (Mono) these libraries do not exist, and each function does its job with
	/// the managed Windows Forms and GDI+ objects of this process instead.
	/// </summary>
	public class WindowsAPI
	{
		#region Constants
		public const uint	PM_REMOVE		= (uint)PeekMessageRemove.PM_REMOVE;
		public const int	WM_LBUTTONDOWN	= (int)WindowMessages.WM_LBUTTONDOWN;
		#endregion

		#region Platform
		private static readonly bool s_bWin32 = Environment.OSVersion.Platform == PlatformID.Win32NT;

		/// <summary>
		/// True where user32 and gdi32 exist.
		/// </summary>
		public static bool IsWin32
		{
			get { return s_bWin32; }
		}

		// Graphics objects handed out as window DCs by GetWindowDC without Win32, until ReleaseDC.
		private static readonly Dictionary<IntPtr, Graphics> s_WindowDCs = new Dictionary<IntPtr, Graphics>();

		/// <summary>
		/// Delivers a message to a control of this process through its window procedure.
		/// </summary>
		private static int DeliverMessage(IntPtr hWnd, int msg, int wParam, int lParam)
		{
			Control control = Control.FromHandle(hWnd);
			if (control == null)
				return 0;
			Message message = Message.Create(hWnd, msg, new IntPtr(wParam), new IntPtr(lParam));
			MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
			object[] args = new object[] { message };
			wndProc.Invoke(control, args);
			return ((Message)args[0]).Result.ToInt32();
		}
		#endregion

		#region user32
		[DllImport("user32.dll", EntryPoint = "SendMessage")]
		private static extern int NativeSendMessage(IntPtr hWnd, int msg, int wParam, int lParam);
		[DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
		private static extern int NativeSendMessage(IntPtr hWnd, int msg, int wParam, string lParam);
		[DllImport("user32.dll", EntryPoint = "PostMessage")]
		private static extern bool NativePostMessage(IntPtr hWnd, int msg, int wParam, int lParam);
		[DllImport("user32.dll", EntryPoint = "PeekMessage")]
		private static extern bool NativePeekMessage(ref MSG msg, int hWnd, uint wFilterMin, uint wFilterMax, uint wFlag);
		[DllImport("user32.dll", EntryPoint = "GetForegroundWindow")]
		private static extern IntPtr NativeGetForegroundWindow();
		[DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
		private static extern bool NativeSetForegroundWindow(IntPtr hWnd);
		[DllImport("user32.dll", EntryPoint = "SetFocus")]
		private static extern IntPtr NativeSetFocus(IntPtr hWnd);
		[DllImport("user32.dll", EntryPoint = "SetWindowPos")]
		private static extern bool NativeSetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, uint flags);
		[DllImport("user32.dll", EntryPoint = "UpdateWindow")]
		private static extern bool NativeUpdateWindow(IntPtr hWnd);
		[DllImport("user32.dll", EntryPoint = "GetDesktopWindow")]
		private static extern IntPtr NativeGetDesktopWindow();
		[DllImport("user32.dll", EntryPoint = "GetWindowRect")]
		private static extern bool NativeGetWindowRect(IntPtr hWnd, ref RECT rect);
		[DllImport("user32.dll", EntryPoint = "GetWindowDC")]
		private static extern IntPtr NativeGetWindowDC(IntPtr hWnd);
		[DllImport("user32.dll", EntryPoint = "ReleaseDC")]
		private static extern int NativeReleaseDC(IntPtr hWnd, IntPtr hDC);
		[DllImport("user32.dll", EntryPoint = "SetWindowRgn")]
		private static extern int NativeSetWindowRgn(IntPtr hWnd, IntPtr hRgn, bool bRedraw);
		[DllImport("user32.dll", EntryPoint = "DrawText", CharSet = CharSet.Auto)]
		private static extern int NativeDrawText(IntPtr hDC, string text, int nCount, ref RECT rect, int nFormat);

		/// <summary>
		/// Sends a message to a window and returns the result of its window procedure.
		/// </summary>
		public static int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam)
		{
			if (s_bWin32)
				return NativeSendMessage(hWnd, msg, wParam, lParam);
			return DeliverMessage(hWnd, msg, wParam, lParam);
		}

		/// <summary>
		/// Sends a message whose lParam is a string. Without Win32 only windows of this process
		/// can be reached, and a string cannot be passed to a window procedure, so nothing is
		/// sent and 0 is returned.
		/// </summary>
		public static int SendMessage(IntPtr hWnd, int msg, int wParam, string lParam)
		{
			if (s_bWin32)
				return NativeSendMessage(hWnd, msg, wParam, lParam);
			return 0;
		}

		/// <summary>
		/// Queues a message for a window; its window procedure handles it after the current
		/// message.
		/// </summary>
		public static bool PostMessage(IntPtr hWnd, int msg, int wParam, int lParam)
		{
			if (s_bWin32)
				return NativePostMessage(hWnd, msg, wParam, lParam);
			Control control = Control.FromHandle(hWnd);
			if (control == null || !control.IsHandleCreated)
				return false;
			control.BeginInvoke(new MethodInvoker(delegate { DeliverMessage(hWnd, msg, wParam, lParam); }));
			return true;
		}

		/// <summary>
		/// Looks for a message in the range wFilterMin..wFilterMax for the window in this thread's
		/// queue. Without Win32 the queue of Windows Forms is not open to the program, so no
		/// message is found.
		/// </summary>
		public static bool PeekMessage(ref MSG msg, int hWnd, uint wFilterMin, uint wFilterMax, uint wFlag)
		{
			if (s_bWin32)
				return NativePeekMessage(ref msg, hWnd, wFilterMin, wFilterMax, wFlag);
			return false;
		}

		/// <summary>
		/// Paints every window of this thread that waits for a paint.
		/// </summary>
		public static void DoPaintEvents()
		{
			foreach (Form form in Application.OpenForms)
			{
				if (form.IsHandleCreated && !form.IsDisposed)
					form.Update();
			}
		}

		/// <summary>
		/// Handle of the window that has the foreground.
		/// </summary>
		public static IntPtr GetForegroundWindow()
		{
			if (s_bWin32)
				return NativeGetForegroundWindow();
			Form form = Form.ActiveForm;
			return form != null ? form.Handle : IntPtr.Zero;
		}

		/// <summary>
		/// Brings the window to the foreground and activates it.
		/// </summary>
		public static bool SetForegroundWindow(IntPtr hWnd)
		{
			if (s_bWin32)
				return NativeSetForegroundWindow(hWnd);
			Form form = Control.FromHandle(hWnd) as Form;
			if (form == null)
				return false;
			form.Activate();
			return true;
		}

		/// <summary>
		/// Gives the window the keyboard focus; returns the window that had it.
		/// </summary>
		public static IntPtr SetFocus(IntPtr hWnd)
		{
			if (s_bWin32)
				return NativeSetFocus(hWnd);
			Form active = Form.ActiveForm;
			IntPtr hOld = active != null && active.ActiveControl != null ? active.ActiveControl.Handle : IntPtr.Zero;
			Control control = Control.FromHandle(hWnd);
			if (control != null)
				control.Focus();
			return hOld;
		}

		/// <summary>
		/// Changes size, position and z-order of a window. Without Win32 only the z-order part of
		/// the flags is done: an insert-after handle of -1 (topmost) or 0 (top) brings the window
		/// to the front.
		/// </summary>
		public static bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, uint flags)
		{
			if (s_bWin32)
				return NativeSetWindowPos(hWnd, hWndInsertAfter, x, y, cx, cy, flags);
			const uint SWP_NOSIZE = 0x0001;
			const uint SWP_NOMOVE = 0x0002;
			Control control = Control.FromHandle(hWnd);
			if (control == null)
				return false;
			if ((flags & SWP_NOMOVE) == 0)
				control.Location = new Point(x, y);
			if ((flags & SWP_NOSIZE) == 0)
				control.Size = new Size(cx, cy);
			if (hWndInsertAfter.ToInt64() == -1 || hWndInsertAfter == IntPtr.Zero)
				control.BringToFront();
			return true;
		}

		/// <summary>
		/// Paints the window now if part of it waits for a paint.
		/// </summary>
		public static bool UpdateWindow(IntPtr hWnd)
		{
			if (s_bWin32)
				return NativeUpdateWindow(hWnd);
			Control control = Control.FromHandle(hWnd);
			if (control == null)
				return false;
			control.Update();
			return true;
		}

		/// <summary>
		/// Handle of the desktop window; without Win32 there is none and IntPtr.Zero is returned.
		/// </summary>
		public static IntPtr GetDesktopWindow()
		{
			if (s_bWin32)
				return NativeGetDesktopWindow();
			return IntPtr.Zero;
		}

		/// <summary>
		/// Handle of the active window of this program, the window that owns menus shown now.
		/// </summary>
		public static IntPtr GetSafeHwnd()
		{
			Form form = Form.ActiveForm;
			return form != null ? form.Handle : IntPtr.Zero;
		}

		/// <summary>
		/// The window's outer rectangle, border included, in screen coordinates.
		/// </summary>
		public static bool GetWindowRect(IntPtr hWnd, ref RECT rect)
		{
			if (s_bWin32)
				return NativeGetWindowRect(hWnd, ref rect);
			Control control = Control.FromHandle(hWnd);
			if (control == null)
				return false;
			Rectangle r = control.Parent != null ? control.Parent.RectangleToScreen(control.Bounds) : control.Bounds;
			rect.left = r.Left;
			rect.top = r.Top;
			rect.right = r.Right;
			rect.bottom = r.Bottom;
			return true;
		}

		/// <summary>
		/// A device context for the whole window, to be given back with ReleaseDC.
		/// </summary>
		public static IntPtr GetWindowDC(IntPtr hWnd)
		{
			if (s_bWin32)
				return NativeGetWindowDC(hWnd);
			Graphics g = Graphics.FromHwnd(hWnd);
			IntPtr hDC = g.GetHdc();
			lock (s_WindowDCs)
			{
				s_WindowDCs[hDC] = g;
			}
			return hDC;
		}

		/// <summary>
		/// Gives back a device context from GetWindowDC.
		/// </summary>
		public static int ReleaseDC(IntPtr hWnd, IntPtr hDC)
		{
			if (s_bWin32)
				return NativeReleaseDC(hWnd, hDC);
			Graphics g;
			lock (s_WindowDCs)
			{
				if (!s_WindowDCs.TryGetValue(hDC, out g))
					return 0;
				s_WindowDCs.Remove(hDC);
			}
			g.ReleaseHdc(hDC);
			g.Dispose();
			return 1;
		}

		/// <summary>
		/// Sets the window's region, the part of it the system draws and hit-tests. The window
		/// owns the region afterwards.
		/// </summary>
		public static int SetWindowRgn(IntPtr hWnd, IntPtr hRgn, bool bRedraw)
		{
			if (s_bWin32)
				return NativeSetWindowRgn(hWnd, hRgn, bRedraw);
			Control control = Control.FromHandle(hWnd);
			if (control == null)
				return 0;
			control.Region = Region.FromHrgn(hRgn);
			if (bRedraw)
				control.Invalidate();
			return 1;
		}

		/// <summary>
		/// Draws text into a device context; with DT_CALCRECT (0x400) it only widens rect to the
		/// size of the text. Without Win32 a device context holds no selected font to draw with,
		/// so nothing is done and 0 is returned; Tools.GetTextSize measures with the Font itself.
		/// </summary>
		public static int DrawText(IntPtr hDC, string text, int nCount, ref RECT rect, int nFormat)
		{
			if (s_bWin32)
				return NativeDrawText(hDC, text, nCount, ref rect, nFormat);
			return 0;
		}

		/// <summary>
		/// The system colour with the given COLOR_ index, as a Win32 COLORREF.
		/// </summary>
		public static int GetSysColor(int nIndex)
		{
			const int COLOR_WINDOW = 5;
			const int COLOR_WINDOWTEXT = 8;
			const int COLOR_HIGHLIGHT = 13;
			const int COLOR_HIGHLIGHTTEXT = 14;
			const int COLOR_BTNFACE = 15;
			switch (nIndex)
			{
				case COLOR_WINDOW:			return ColorTranslator.ToWin32(SystemColors.Window);
				case COLOR_WINDOWTEXT:		return ColorTranslator.ToWin32(SystemColors.WindowText);
				case COLOR_HIGHLIGHT:		return ColorTranslator.ToWin32(SystemColors.Highlight);
				case COLOR_HIGHLIGHTTEXT:	return ColorTranslator.ToWin32(SystemColors.HighlightText);
				case COLOR_BTNFACE:			return ColorTranslator.ToWin32(SystemColors.Control);
				default:					return ColorTranslator.ToWin32(SystemColors.Control);
			}
		}

		/// <summary>
		/// The system measure with the given SM_ index, in pixels.
		/// </summary>
		public static int GetSystemMetrics(int nIndex)
		{
			const int SM_CXSCREEN = 0;
			const int SM_CYSCREEN = 1;
			const int SM_CYCAPTION = 4;
			const int SM_CXBORDER = 5;
			const int SM_CYBORDER = 6;
			const int SM_CXFRAME = 32;
			const int SM_CYFRAME = 33;
			switch (nIndex)
			{
				case SM_CXSCREEN:	return SystemInformation.PrimaryMonitorSize.Width;
				case SM_CYSCREEN:	return SystemInformation.PrimaryMonitorSize.Height;
				case SM_CYCAPTION:	return SystemInformation.CaptionHeight;
				case SM_CXBORDER:	return SystemInformation.BorderSize.Width;
				case SM_CYBORDER:	return SystemInformation.BorderSize.Height;
				case SM_CXFRAME:	return SystemInformation.FrameBorderSize.Width;
				case SM_CYFRAME:	return SystemInformation.FrameBorderSize.Height;
				default:			return 0;
			}
		}
		#endregion

		#region gdi32
		[DllImport("gdi32.dll", EntryPoint = "SelectObject")]
		private static extern IntPtr NativeSelectObject(IntPtr hDC, IntPtr hObject);
		[DllImport("gdi32.dll", EntryPoint = "DeleteObject")]
		private static extern bool NativeDeleteObject(IntPtr hObject);
		[DllImport("gdi32.dll", EntryPoint = "BitBlt")]
		private static extern bool NativeBitBlt(IntPtr hDestDC, int x, int y, int nWidth, int nHeight, IntPtr hSrcDC, int xSrc, int ySrc, uint dwRop);

		/// <summary>
		/// Selects a GDI object into a device context and returns the object it replaces; without
		/// Win32 there are no GDI objects, and IntPtr.Zero is returned.
		/// </summary>
		public static IntPtr SelectObject(IntPtr hDC, IntPtr hObject)
		{
			if (s_bWin32)
				return NativeSelectObject(hDC, hObject);
			return IntPtr.Zero;
		}

		/// <summary>
		/// Frees a GDI object.
		/// </summary>
		public static bool DeleteObject(IntPtr hObject)
		{
			if (s_bWin32)
				return NativeDeleteObject(hObject);
			return true;
		}

		/// <summary>
		/// Copies a block of pixels from one device context into another. Without Win32 a device
		/// context cannot be read back, so nothing is copied and false is returned; the capture
		/// helpers in Tools draw the control into the bitmap instead.
		/// </summary>
		public static bool BitBlt(IntPtr hDestDC, int x, int y, int nWidth, int nHeight, IntPtr hSrcDC, int xSrc, int ySrc, uint dwRop)
		{
			if (s_bWin32)
				return NativeBitBlt(hDestDC, x, y, nWidth, nHeight, hSrcDC, xSrc, ySrc, dwRop);
			return false;
		}
		#endregion
	}
}
