using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace VelmeTro.BaseControls
{
	/// <summary>
	/// Sent before a popup closes because the user pressed a mouse button outside it; setting
	/// Cancel keeps it open.
	/// </summary>
	public class PopupCancelEventArgs : CancelEventArgs
	{
		private Form	m_Popup;
		private Point	m_CursorLocation;

		public PopupCancelEventArgs(Form popup, Point cursorLocation)
		{
			m_Popup = popup;
			m_CursorLocation = cursorLocation;
		}

		/// <summary>The popup that is about to close.</summary>
		public Form Popup				{ get { return m_Popup; } }
		/// <summary>The cursor position of the click, in screen coordinates.</summary>
		public Point CursorLocation		{ get { return m_CursorLocation; } }
	}

	/// <summary>
	/// Sent after a popup was closed.
	/// </summary>
	public class PopupClosedEventArgs : EventArgs
	{
		private Form m_Popup;

		public PopupClosedEventArgs(Form popup)
		{
			m_Popup = popup;
		}

		public Form Popup { get { return m_Popup; } }
	}

	/// <summary>
	/// Shows a form as a drop-down popup of an owner form: a mouse button pressed anywhere
	/// outside the popup, or the popup losing the focus, closes it (a PopupCancel listener may
	/// keep it open), and PopupClosed reports the close, also when the popup closes itself. AssignHandle attaches the helper to the
	/// owner window.
	/// </summary>
	public class PopupWindowHelper : NativeWindow, IMessageFilter
	{
		#region Attributes
		private const int	WM_LBUTTONDOWN = 0x0201;
		private const int	WM_RBUTTONDOWN = 0x0204;
		private const int	WM_MBUTTONDOWN = 0x0207;
		private const int	WM_NCLBUTTONDOWN = 0x00A1;
		private const int	WM_NCRBUTTONDOWN = 0x00A4;
		private Form		m_Popup = null;
		private bool		m_bFilterInstalled = false;
		#endregion

		#region Events
		public event PopupCancelEventHandler PopupCancel;
		public event PopupClosedEventHandler PopupClosed;
		#endregion

		public PopupWindowHelper()
		{
		}

		/// <summary>
		/// Shows the popup at the screen location, owned by the owner form.
		/// </summary>
		public void ShowPopup(Form owner, Form popup, Point location)
		{
			m_Popup = popup;
			popup.StartPosition = FormStartPosition.Manual;
			popup.Location = location;
			popup.ShowInTaskbar = false;
			popup.Deactivate += new EventHandler(Popup_Deactivate);
			popup.Closed += new EventHandler(Popup_Closed);
			if (owner != null)
				popup.Owner = owner;
			if (!m_bFilterInstalled)
			{
				Application.AddMessageFilter(this);
				m_bFilterInstalled = true;
			}
			popup.Show();
		}

		/// <summary>
		/// Closes the popup, if one is shown, and raises PopupClosed.
		/// </summary>
		public void ClosePopup()
		{
			if (m_bFilterInstalled)
			{
				Application.RemoveMessageFilter(this);
				m_bFilterInstalled = false;
			}
			Form popup = m_Popup;
			if (popup == null)
				return;
			m_Popup = null;
			popup.Deactivate -= new EventHandler(Popup_Deactivate);
			popup.Closed -= new EventHandler(Popup_Closed);
			if (!popup.IsDisposed)
				popup.Close();
			if (PopupClosed != null)
				PopupClosed(this, new PopupClosedEventArgs(popup));
		}

		/// <summary>
		/// Asks PopupCancel and closes the popup unless a listener cancels.
		/// </summary>
		private void CancelPopup()
		{
			if (m_Popup == null)
				return;
			PopupCancelEventArgs e = new PopupCancelEventArgs(m_Popup, Control.MousePosition);
			if (PopupCancel != null)
				PopupCancel(this, e);
			if (!e.Cancel)
				ClosePopup();
		}

		/// <summary>
		/// The popup closed itself (an item was chosen in it): the close is reported as well.
		/// </summary>
		private void Popup_Closed(object sender, EventArgs e)
		{
			if (m_Popup == sender)
				ClosePopup();
		}

		private void Popup_Deactivate(object sender, EventArgs e)
		{
			// The popup loses the focus to another window of the program or another program.
			if (m_Popup != null && m_Popup.Visible && !m_Popup.ContainsFocus)
				CancelPopup();
		}

		/// <summary>
		/// Watches the mouse buttons of the program: a press outside the popup cancels it.
		/// </summary>
		public bool PreFilterMessage(ref Message m)
		{
			if (m_Popup == null)
				return false;
			if (m.Msg == WM_LBUTTONDOWN || m.Msg == WM_RBUTTONDOWN || m.Msg == WM_MBUTTONDOWN
				|| m.Msg == WM_NCLBUTTONDOWN || m.Msg == WM_NCRBUTTONDOWN)
			{
				if (!m_Popup.Bounds.Contains(Control.MousePosition))
					CancelPopup();
			}
			return false;
		}

		/// <summary>
		/// Under Mono a window attached to the owner's handle gets each message after the owner
		/// has handled it, so the default handling is left to the owner there (run twice, it
		/// takes the frame off the client area twice when the owner is shown again).
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			if (Type.GetType("Mono.Runtime") == null)
				base.WndProc(ref m);
		}
	}
}
