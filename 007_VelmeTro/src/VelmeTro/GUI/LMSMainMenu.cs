using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.Drawing;
using VelmeTro.General;
using VelmeTro.SubControls;

namespace VelmeTro.GUI
{
	/// <summary>
	/// The program's menu bar: the application drop-down at the left (Commands, the running one
	/// checked), then the menus of MenuCommands; each opens as a popup menu below its title. The
	/// right end shows Company and Product. A key pressed in the menu's form runs the enabled entry
	/// whose shortcut it is.
	/// </summary>
	[ToolboxItem(true)]
	public class LMSMainMenu : Control, IMessageFilter
	{
		#region Attributes
		private const int				m_nItemSpace = 16;
		private MenuCommandCollection	m_MenuCommands = new MenuCommandCollection();
		private MenuCommandCollection	m_Commands = new MenuCommandCollection();
		private bool					m_bApplicationDropDown = false;
		private bool					m_bApplicationDropDownEnabled = true;
		private string					m_Company = string.Empty;
		private string					m_Product = string.Empty;
		private string					m_HorizontalCaption = null;
		private Animation				m_AnimateStyle = Animation.System;
		private int						m_nAnimateTime = 100;
		private Orientation				m_Orientation = Orientation.Horizontal;
		private RALVONOContextMenu		m_ContextMenu = null;
		private Rectangle				m_AppRect = Rectangle.Empty;
		private Rectangle[]				m_ItemRects = new Rectangle[0];
		private string					m_StatusText = string.Empty;
		private bool					m_bAllowLayeredShadow = true;
		#endregion

		#region Construction
		public LMSMainMenu()
		{
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
			this.Font = FontHelper.GetUnivers57Font(8, FontStyle.Regular);
			this.Dock = DockStyle.Top;
			this.Height = 23;
		}
		#endregion

		#region Layout and painting
		/// <summary>
		/// Places the application drop-down and the visible menu titles from left to right.
		/// </summary>
		private void CalculateLayout(Graphics g)
		{
			int x = 4;
			if (m_bApplicationDropDown)
			{
				string strApp = RunningApplicationText();
				int nWidth = (int)g.MeasureString(strApp, this.Font).Width + m_nItemSpace + 10;
				m_AppRect = new Rectangle(x, 0, nWidth, this.Height);
				x = m_AppRect.Right + 4;
			}
			else
			{
				m_AppRect = Rectangle.Empty;
			}
			m_ItemRects = new Rectangle[m_MenuCommands.Count];
			for (int i = 0; i < m_MenuCommands.Count; i++)
			{
				MenuCommand command = m_MenuCommands[i];
				if (!command.Visible)
				{
					m_ItemRects[i] = Rectangle.Empty;
					continue;
				}
				int nWidth = (int)g.MeasureString(command.Text, this.Font).Width + m_nItemSpace;
				m_ItemRects[i] = new Rectangle(x, 0, nWidth, this.Height);
				x += nWidth;
			}
		}

		/// <summary>
		/// The text of the running application, or of the first one.
		/// </summary>
		private string RunningApplicationText()
		{
			foreach (MenuCommand command in m_Commands)
			{
				if (command.Checked)
					return command.Text;
			}
			return m_Commands.Count > 0 ? m_Commands[0].Text : string.Empty;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			LMSColor colors = new LMSColor(this.Enabled);
			CalculateLayout(g);
			using (Brush back = new SolidBrush(this.BackColor))
			{
				g.FillRectangle(back, this.ClientRectangle);
			}
			using (StringFormat sf = new StringFormat())
			using (Brush text = new SolidBrush(colors.GetColor(this.ForeColor)))
			using (Brush disabled = new SolidBrush(colors.GetSignalGray()))
			{
				sf.LineAlignment = StringAlignment.Center;
				sf.Alignment = StringAlignment.Center;
				g.TextRenderingHint = ResourceObjects.Instance.TextRenderingHint;
				if (!m_AppRect.IsEmpty)
				{
					Draw.FillRoundedRectangle(g, colors.GetAgateGray(), new Rectangle(m_AppRect.X, 2, m_AppRect.Width, m_AppRect.Height - 5), new Size(8, 8));
					g.DrawString(RunningApplicationText() + " \u25BE", this.Font, m_bApplicationDropDownEnabled ? text : disabled, m_AppRect, sf);
				}
				int nRight = m_AppRect.IsEmpty ? 4 : m_AppRect.Right + 4;
				for (int i = 0; i < m_ItemRects.Length; i++)
				{
					if (m_ItemRects[i].IsEmpty)
						continue;
					g.DrawString(m_MenuCommands[i].Text, this.Font, m_MenuCommands[i].Enabled ? text : disabled, m_ItemRects[i], sf);
					nRight = m_ItemRects[i].Right;
				}
				// The status text follows the last menu title.
				if (m_StatusText.Length > 0)
				{
					sf.Alignment = StringAlignment.Near;
					g.DrawString(m_StatusText, this.Font, text, new Rectangle(nRight + m_nItemSpace, 0, Math.Max(0, this.Width - nRight - m_nItemSpace), this.Height), sf);
				}
				sf.Alignment = StringAlignment.Far;
				string strCaption = m_HorizontalCaption != null ? m_HorizontalCaption : m_Company + m_Product;
				g.DrawString(strCaption, this.Font, text, new Rectangle(0, 0, this.Width - 4, this.Height), sf);
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button == MouseButtons.Right)
			{
				if (m_ContextMenu != null)
					m_ContextMenu.Show(this, new Point(e.X, e.Y));
				return;
			}
			if (e.Button != MouseButtons.Left)
				return;
			int nDir = 0;
			if (m_AppRect.Contains(e.X, e.Y))
			{
				if (m_bApplicationDropDownEnabled)
					CreatePopupMenu().TrackPopup(PointToScreen(new Point(m_AppRect.Left, m_AppRect.Bottom)), Point.Empty, m_Commands, 0, false, this, false, ref nDir);
				return;
			}
			for (int i = 0; i < m_ItemRects.Length; i++)
			{
				MenuCommand command = m_MenuCommands[i];
				if (!m_ItemRects[i].Contains(e.X, e.Y) || !command.Enabled)
					continue;
				if (command.MenuCommands.Count > 0)
					CreatePopupMenu().TrackPopup(PointToScreen(new Point(m_ItemRects[i].Left, m_ItemRects[i].Bottom)), Point.Empty, command.MenuCommands, 0, false, this, false, ref nDir);
				else
					command.PerformClick();
				break;
			}
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			Application.AddMessageFilter(this);
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			Application.RemoveMessageFilter(this);
			base.OnHandleDestroyed(e);
		}

		/// <summary>
		/// A key press (WM_KEYDOWN, WM_SYSKEYDOWN) in the menu's form runs the entry whose shortcut
		/// it is, and is consumed then.
		/// </summary>
		public bool PreFilterMessage(ref Message m)
		{
			if (m.Msg != 0x0100 && m.Msg != 0x0104)
				return false;
			// Under X11 without a window manager the focus is not handed on when a dialog closes or
			// the focused control leaves its form: the keys then go to no window or to a control of
			// no form, and the menu's form takes them.
			Control target = Control.FromHandle(m.HWnd);
			Form form = (target == null) ? null : target.FindForm();
			if (form != null && form != FindForm())
				return false;
			MenuCommand command = FindShortcut(m_MenuCommands, (Shortcut)(((int)m.WParam & 0xFFFF) | (int)Control.ModifierKeys));
			if (command == null)
				return false;
			command.PerformClick();
			return true;
		}

		/// <summary>
		/// The visible and enabled entry of Shortcut among Commands and their open-able submenus;
		/// null for none.
		/// </summary>
		private static MenuCommand FindShortcut(MenuCommandCollection Commands, Shortcut Shortcut)
		{
			foreach (MenuCommand command in Commands)
			{
				if (!command.Visible || !command.Enabled)
					continue;
				if (command.MenuCommands.Count > 0)
				{
					MenuCommand found = FindShortcut(command.MenuCommands, Shortcut);
					if (found != null)
						return found;
				}
				else if (command.Shortcut == Shortcut)
				{
					return command;
				}
			}
			return null;
		}

		private PopupMenu CreatePopupMenu()
		{
			PopupMenu popup = new PopupMenu();
			popup.AllowLayeredShadow = m_bAllowLayeredShadow;
			return popup;
		}
		#endregion

		#region Properties
		/// <summary>The menus of the bar.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public MenuCommandCollection MenuCommands
		{
			get { return m_MenuCommands; }
		}

		/// <summary>The entries of the application drop-down.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public MenuCommandCollection Commands
		{
			get { return m_Commands; }
		}

		/// <summary>Whether the application drop-down is shown.</summary>
		[Category("Appearance"), DefaultValue(false)]
		public bool ApplicationDropDown
		{
			get { return m_bApplicationDropDown; }
			set { m_bApplicationDropDown = value; Invalidate(); }
		}

		/// <summary>Whether the application drop-down can be opened.</summary>
		[Category("Behavior"), DefaultValue(true)]
		public bool ApplicationDropDownEnabled
		{
			get { return m_bApplicationDropDownEnabled; }
			set { m_bApplicationDropDownEnabled = value; Invalidate(); }
		}

		[Category("Appearance")]
		public string Company
		{
			get { return m_Company; }
			set { m_Company = value == null ? string.Empty : value; Invalidate(); }
		}

		[Category("Appearance")]
		public string Product
		{
			get { return m_Product; }
			set { m_Product = value == null ? string.Empty : value; Invalidate(); }
		}

		/// <summary>Text shown at the right end instead of Company and Product, if set.</summary>
		[Category("Appearance"), DefaultValue(null)]
		public string HorizontalCaption
		{
			get { return m_HorizontalCaption; }
			set { m_HorizontalCaption = value; Invalidate(); }
		}

		[Category("Behavior")]
		public Animation AnimateStyle
		{
			get { return m_AnimateStyle; }
			set { m_AnimateStyle = value; }
		}

		/// <summary>Time a popup menu takes to appear, in milliseconds.</summary>
		[Category("Behavior"), DefaultValue(100)]
		public int AnimateTime
		{
			get { return m_nAnimateTime; }
			set { m_nAnimateTime = value; }
		}

		[Category("Appearance")]
		public Orientation Orientation
		{
			get { return m_Orientation; }
			set { m_Orientation = value; }
		}

		[Browsable(false), DefaultValue(null)]
		public RALVONOContextMenu LMSContextMenu
		{
			get { return m_ContextMenu; }
			set { m_ContextMenu = value; }
		}

		/// <summary>A status shown in the bar after the menu titles; empty shows none.</summary>
		[DefaultValue("")]
		public string StatusText
		{
			get { return m_StatusText; }
			set { m_StatusText = value == null ? string.Empty : value; Invalidate(); }
		}

		/// <summary>Whether the drop-down menus of the bar may draw a layered shadow.</summary>
		[DefaultValue(true)]
		public bool AllowLayeredShadow
		{
			get { return m_bAllowLayeredShadow; }
			set { m_bAllowLayeredShadow = value; }
		}
		#endregion
	}
}
