/*
 * A mode button and the event arguments it raises. ModeSelector keeps AppDropDownCommand modes in
 * a MenuCommandCollection and subscribes Mode_Click to each one's Click. A left press opens a
 * PopupMenu of those commands below the control. When the user picks a different command, its
 * Click reaches Mode_Click, which calls SetMode and then raises ModeChanged. The control paints a
 * gray rounded rectangle showing the current mode's text.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.Drawing;
using VelmeTro.General;

namespace VelmeTro.SubControls
{
	/// <summary>
	/// Sent when the mode of a ModeSelector changes: the mode chosen.
	/// </summary>
	public class ModeChangedEventArgs : EventArgs
	{
		private AppDropDownCommand m_Mode;

		public ModeChangedEventArgs(AppDropDownCommand mode)
		{
			m_Mode = mode;
		}

		public AppDropDownCommand Mode { get { return m_Mode; } }
	}

	/// <summary>
	/// Button at the start of a workflow bar that shows the current mode and opens a menu of all
	/// modes; choosing one makes it current, raises its Click and ModeChanged.
	/// </summary>
	[ToolboxItem(false)]
	public class ModeSelector : Control
	{
		public delegate void ModeChangedEventHandler(object sender, ModeChangedEventArgs e);
		public event ModeChangedEventHandler ModeChanged;

		#region Attributes
		/// <summary>
		/// Order matters here: the first mode added becomes current, and removing the current mode
		/// falls back to the entry at index 0.
		/// </summary>
		private MenuCommandCollection	m_Modes = new MenuCommandCollection();
		private AppDropDownCommand		m_Current = null;
		#endregion

		public ModeSelector()
		{
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			this.Font = FontHelper.GetUnivers57Font(8, FontStyle.Regular);
		}

		#region Modes
		/// <summary>Number of modes.</summary>
		public int Count
		{
			get { return m_Modes.Count; }
		}

		/// <summary>The current mode, or null.</summary>
		public AppDropDownCommand Mode
		{
			get { return m_Current; }
		}

		public void AddMode(AppDropDownCommand mode)
		{
			// Duplicate adds are ignored, so Mode_Click is never subscribed twice to the same
			// command.
			if (m_Modes.Contains(mode))
				return;
			m_Modes.Add(mode);
			mode.Click += new EventHandler(Mode_Click);
			// The first mode becomes current silently: IsRunning is not set and ModeChanged is not
			// raised.
			if (m_Current == null)
				m_Current = mode;
			Invalidate();
		}

		public void RemoveMode(AppDropDownCommand mode)
		{
			if (!m_Modes.Contains(mode))
				return;
			// A new delegate for the same instance method compares equal to the one added in
			// AddMode, so this removes that subscription.
			mode.Click -= new EventHandler(Mode_Click);
			m_Modes.Remove(mode);
			// Worked example: with modes A, B and C and B current, removing B makes A current.
			// Removing the last mode leaves null. Neither case raises ModeChanged.
			if (m_Current == mode)
				m_Current = m_Modes.Count > 0 ? (AppDropDownCommand)m_Modes[0] : null;
			Invalidate();
		}

		public void RemoveAllModes()
		{
			// Handlers are detached before Clear, so commands dropped from the collection no
			// longer call back into this control.
			foreach (MenuCommand mode in m_Modes)
				mode.Click -= new EventHandler(Mode_Click);
			m_Modes.Clear();
			m_Current = null;
			Invalidate();
		}

		/// <summary>
		/// Makes the mode current without raising ModeChanged.
		/// </summary>
		public void SetMode(AppDropDownCommand mode)
		{
			// The mode is not checked against the collection. Passing null, or a command that was
			// never added, clears IsRunning on every mode.
			m_Current = mode;
			foreach (AppDropDownCommand m in m_Modes)
				m.IsRunning = m == mode;
			Invalidate();
		}

		private void Mode_Click(object sender, EventArgs e)
		{
			AppDropDownCommand mode = sender as AppDropDownCommand;
			// Picking the mode that is already current does nothing, so ModeChanged fires only on
			// a real change.
			if (mode == null || mode == m_Current)
				return;
			SetMode(mode);
			// Raised after SetMode, so handlers already see the new value in Mode.
			if (ModeChanged != null)
				ModeChanged(this, new ModeChangedEventArgs(mode));
		}
		#endregion

		#region Mouse and painting
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button == MouseButtons.Left && m_Modes.Count > 0)
			{
				int nDir = 0;
				// The menu opens at the control's bottom-left corner, converted to screen
				// coordinates. nDir is passed by reference and is not read afterwards.
				new PopupMenu().TrackPopup(PointToScreen(new Point(0, this.Height)), Point.Empty, m_Modes, 0, false, null, false, ref nDir);
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			LMSColor colors = new LMSColor(this.Enabled);
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			// One pixel is trimmed from the width and height so the rounded shape stays inside the
			// client area.
			Rectangle r = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
			Draw.FillRoundedRectangle(g, colors.GetAgateGray(), r, new Size(8, 8));
			using (Brush text = new SolidBrush(colors.GetBlack()))
			using (StringFormat sf = new StringFormat())
			{
				sf.Alignment = StringAlignment.Center;
				sf.LineAlignment = StringAlignment.Center;
				sf.Trimming = StringTrimming.EllipsisCharacter;
				// With no current mode, an empty string is drawn. Text that is too long is cut
				// with an ellipsis.
				g.DrawString(m_Current != null ? m_Current.Text : string.Empty, this.Font, text, r, sf);
			}
		}
		#endregion
	}
}
