// Stands in for the window interface of the maker's routed-interfaces library (outside code that
// cannot be had): the link to the main window of another program (such as the dye database), which
// publishes IWindow. When that program does not run (it is not installed here), nothing is
// published and Connect fails, as the link answers without the program.
using System;

namespace LMSRoutedInterfacesWrapper
{
	/// <summary>
	/// What a program publishes for its main window.
	/// </summary>
	public interface IWindow
	{
		bool IsParentWindow(IntPtr hWndParent);

		void SetParentOfMainWindowHwnd(IntPtr hWndParent);

		void SetWindowPos(IntPtr hWndInsertAfter, int X, int Y, int Width, int Height, uint Flags);

		void SetAsTopWindow();

		void ShowWindow(bool bShow);
	}

	/// <summary>
	/// Client side of the window interface: passes the calls on to the program that owns the
	/// window.
	/// </summary>
	public class Interface_Window : IDisposable
	{
		#region Fields

		private string m_Description;
		private IWindow m_Window;

		#endregion Fields

		#region Construction

		/// <summary>
		/// The window interface published under the description; Connect reaches it.
		/// </summary>
		public Interface_Window(string Description)
		{
			m_Description = Description;
		}

		#endregion Construction

		#region Methods

		/// <summary>
		/// Reaches the published interface; false when no program answers under the description.
		/// </summary>
		public bool Connect()
		{
			m_Window = RoutedInterfaceLink.Find<IWindow>(m_Description);
			return m_Window != null;
		}

		/// <summary>
		/// Releases the link.
		/// </summary>
		public void Dispose()
		{
			m_Window = null;
		}

		/// <summary>
		/// True when the main window is a child of the window hWndParent.
		/// </summary>
		public bool IsParentWindow(IntPtr hWndParent)
		{
			return Link.IsParentWindow(hWndParent);
		}

		/// <summary>
		/// Makes the main window a child of the window hWndParent.
		/// </summary>
		public void SetParentOfMainWindowHwnd(IntPtr hWndParent)
		{
			Link.SetParentOfMainWindowHwnd(hWndParent);
		}

		/// <summary>
		/// Moves and sizes the main window (flags as the Win32 SetWindowPos takes them).
		/// </summary>
		public void SetWindowPos(IntPtr hWndInsertAfter, int X, int Y, int Width, int Height, uint Flags)
		{
			Link.SetWindowPos(hWndInsertAfter, X, Y, Width, Height, Flags);
		}

		/// <summary>
		/// Brings the main window to the top.
		/// </summary>
		public void SetAsTopWindow()
		{
			Link.SetAsTopWindow();
		}

		/// <summary>
		/// Shows or hides the main window.
		/// </summary>
		public void ShowWindow(bool bShow)
		{
			Link.ShowWindow(bShow);
		}

		#endregion Methods

		#region Private properties

		/// <summary>
		/// The connected interface.
		/// </summary>
		private IWindow Link
		{
			get
			{
				if (m_Window == null)
				{
					throw new InvalidOperationException("The interface " + m_Description + " is not connected.");
				}
				return m_Window;
			}
		}

		#endregion Private properties
	}
}
