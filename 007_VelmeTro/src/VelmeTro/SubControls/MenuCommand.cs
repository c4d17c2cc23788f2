using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.Collections;
using VelmeTro.GUI;

namespace VelmeTro.SubControls
{
	/// <summary>
	/// How a popup menu appears.
	/// </summary>
	public enum Animation
	{
		System,
		Yes,
		No
	}

	/// <summary>
	/// One entry of a menu: its text, state and sub-entries (MenuCommands). An entry whose text is
	/// "-" is a separator. Click is raised when the user chooses the entry.
	/// </summary>
	[ToolboxItem(false)]
	public class MenuCommand : Component
	{
		#region Attributes
		private string					m_Text = string.Empty;
		private string					m_Description = string.Empty;
		private bool					m_bEnabled = true;
		private bool					m_bVisible = true;
		private bool					m_bChecked = false;
		private bool					m_bBreak = false;
		private Shortcut				m_Shortcut = Shortcut.None;
		private Image					m_Image = null;
		private object					m_Tag = null;
		private object					m_TagExtended = null;
		private MenuCommandCollection	m_MenuCommands = new MenuCommandCollection();
		#endregion

		#region Events
		/// <summary>Raised when the entry is chosen.</summary>
		public event EventHandler Click;
		/// <summary>Raised when the entry is highlighted in an open menu.</summary>
		public event EventHandler Select;
		#endregion

		#region Construction
		public MenuCommand()
		{
		}

		public MenuCommand(string strText)
		{
			m_Text = strText;
		}

		public MenuCommand(string strText, EventHandler clickHandler) : this(strText)
		{
			if (clickHandler != null)
				Click += clickHandler;
		}
		#endregion

		#region Methods
		/// <summary>
		/// Raises Click as if the user had chosen the entry; a disabled entry does nothing.
		/// </summary>
		public void PerformClick()
		{
			if (m_bEnabled)
				OnClick(EventArgs.Empty);
		}

		protected virtual void OnClick(EventArgs e)
		{
			if (Click != null)
				Click(this, e);
		}

		/// <summary>
		/// Raises Select.
		/// </summary>
		public void PerformSelect()
		{
			if (Select != null)
				Select(this, EventArgs.Empty);
		}
		#endregion

		#region Properties
		[Category("Appearance")]
		public string Text
		{
			get { return m_Text; }
			set { m_Text = value == null ? string.Empty : value; }
		}

		[Category("Appearance")]
		public string Description
		{
			get { return m_Description; }
			set { m_Description = value; }
		}

		[Category("Behavior"), DefaultValue(true)]
		public bool Enabled
		{
			get { return m_bEnabled; }
			set { m_bEnabled = value; }
		}

		[Category("Behavior"), DefaultValue(true)]
		public bool Visible
		{
			get { return m_bVisible; }
			set { m_bVisible = value; }
		}

		[Category("Appearance"), DefaultValue(false)]
		public bool Checked
		{
			get { return m_bChecked; }
			set { m_bChecked = value; }
		}

		/// <summary>Starts a new column of the menu with this entry.</summary>
		[Category("Appearance"), DefaultValue(false)]
		public bool Break
		{
			get { return m_bBreak; }
			set { m_bBreak = value; }
		}

		[Category("Behavior"), DefaultValue(Shortcut.None)]
		public Shortcut Shortcut
		{
			get { return m_Shortcut; }
			set { m_Shortcut = value; }
		}

		[Category("Appearance"), DefaultValue(null)]
		public Image Image
		{
			get { return m_Image; }
			set { m_Image = value; }
		}

		[Browsable(false)]
		public object Tag
		{
			get { return m_Tag; }
			set { m_Tag = value; }
		}

		/// <summary>A second user value beside Tag.</summary>
		[Browsable(false)]
		public object TagExtended
		{
			get { return m_TagExtended; }
			set { m_TagExtended = value; }
		}

		/// <summary>Whether the entry is a separator line.</summary>
		[Browsable(false)]
		public bool IsSeparator
		{
			get { return m_Text == "-"; }
		}

		/// <summary>The sub-entries; an entry with sub-entries opens a submenu.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public MenuCommandCollection MenuCommands
		{
			get { return m_MenuCommands; }
		}
		#endregion
	}

	/// <summary>
	/// An application entry of the main menu's drop-down; the running application is marked.
	/// </summary>
	[ToolboxItem(false)]
	public class AppDropDownCommand : MenuCommand
	{
		private bool	m_bIsRunning = false;
		private Image	m_SelectedImage = null;
		private Image	m_RunningImage = null;
		private Image	m_SelectedRunningImage = null;
		private int		m_nSelectedImageIndex = -1;
		private int		m_nSelectedRunningImageIndex = -1;

		public AppDropDownCommand()
		{
		}

		/// <summary>The picture while the entry is highlighted.</summary>
		[Category("Appearance"), DefaultValue(null)]
		public Image SelectedImage
		{
			get { return m_SelectedImage; }
			set { m_SelectedImage = value; }
		}

		/// <summary>The picture while the application runs.</summary>
		[Category("Appearance"), DefaultValue(null)]
		public Image RunningImage
		{
			get { return m_RunningImage; }
			set { m_RunningImage = value; }
		}

		/// <summary>The picture while the running application's entry is highlighted.</summary>
		[Category("Appearance"), DefaultValue(null)]
		public Image SelectedRunningImage
		{
			get { return m_SelectedRunningImage; }
			set { m_SelectedRunningImage = value; }
		}

		/// <summary>Index in an image list of the picture while highlighted; -1 for none.</summary>
		[Category("Appearance"), DefaultValue(-1)]
		public int SelectedImageIndex
		{
			get { return m_nSelectedImageIndex; }
			set { m_nSelectedImageIndex = value; }
		}

		/// <summary>Index in an image list of the picture while running and highlighted.</summary>
		[Category("Appearance"), DefaultValue(-1)]
		public int SelectedRunningImageIndex
		{
			get { return m_nSelectedRunningImageIndex; }
			set { m_nSelectedRunningImageIndex = value; }
		}

		/// <summary>Whether this application runs now; it is shown checked.</summary>
		[Browsable(false)]
		public bool IsRunning
		{
			get { return m_bIsRunning; }
			set
			{
				m_bIsRunning = value;
				this.Checked = value;
			}
		}
	}

	/// <summary>
	/// The entries of a menu.
	/// </summary>
	public class MenuCommandCollection : CollectionWithEvents
	{
		public MenuCommand this[int index]
		{
			get { return (MenuCommand)List[index]; }
		}

		public int Add(MenuCommand command)
		{
			return List.Add(command);
		}

		public void AddRange(MenuCommand[] commands)
		{
			foreach (MenuCommand command in commands)
				List.Add(command);
		}

		public void Insert(int index, MenuCommand command)
		{
			List.Insert(index, command);
		}

		public void Remove(MenuCommand command)
		{
			List.Remove(command);
		}

		public bool Contains(MenuCommand command)
		{
			return List.Contains(command);
		}

		public int IndexOf(MenuCommand command)
		{
			return List.IndexOf(command);
		}
	}

	/// <summary>
	/// Shows a collection of MenuCommands as a popup menu and waits until the user chooses an
	/// entry or closes the menu.
	/// </summary>
	public class PopupMenu
	{
		#region Attributes
		private bool		m_bAllowLayeredShadow = true;
		private ContextMenu	m_Menu = null;
		private MenuCommand	m_Chosen = null;
		#endregion

		public PopupMenu()
		{
		}

		/// <summary>Whether the menu may cast a shadow.</summary>
		public bool AllowLayeredShadow
		{
			get { return m_bAllowLayeredShadow; }
			set { m_bAllowLayeredShadow = value; }
		}

		/// <summary>
		/// Shows the commands as a menu at the screen position and returns when it is closed: the
		/// chosen command (after its Click was raised), or null. The other arguments place the
		/// menu relative to a parent menu bar; returnDir tells the bar which way the user left
		/// the menu (0: not by the keyboard).
		/// </summary>
		public MenuCommand TrackPopup(Point screenPos, Point aboveBelow, MenuCommandCollection menuCommands,
			int borderGap, bool selectFirst, LMSMainMenu parentControl, bool learnMode, ref int returnDir)
		{
			returnDir = 0;
			m_Chosen = null;
			Control owner = parentControl;
			if (owner == null)
				owner = Form.ActiveForm;
			// Without a window manager Mono knows no active form: the enabled form under the menu
			// owns it (a disabled one, such as a window's shadow, would take no input for it).
			foreach (Form form in Application.OpenForms)
				if (owner == null && form.Visible && form.Enabled && form.Bounds.Contains(screenPos))
					owner = form;
			if (owner == null && Application.OpenForms.Count > 0)
				owner = Application.OpenForms[0];
			if (owner == null || menuCommands == null || menuCommands.Count == 0)
				return null;

			m_Menu = new ContextMenu();
			AddItems(m_Menu.MenuItems, menuCommands);
			try
			{
				m_Menu.Show(owner, owner.PointToClient(screenPos));
				// Show returns once the menu is closed; the chosen entry is known then.
				Application.DoEvents();
			}
			finally
			{
				m_Menu.Dispose();
				m_Menu = null;
			}
			// The chosen entry's Click is raised once the menu is closed, as Windows sends it: under
			// Mono the menu's own message loop would run it, and a window that it closes would end
			// that loop with the program's quit message.
			// A menu opened from another's click (Mono forwards it to the bar from that menu's
			// loop) leaves the bar holding the mouse: the dialog of the entry would take no clicks.
			owner.Capture = false;
			if (m_Chosen != null)
				m_Chosen.PerformClick();
			return m_Chosen;
		}

		/// <summary>
		/// Ends the open menu's hold on the mouse, so the next click outside closes it.
		/// </summary>
		public void Dismiss()
		{
			if (m_Menu != null && m_Menu.SourceControl != null)
				m_Menu.SourceControl.Capture = false;
		}

		private void AddItems(Menu.MenuItemCollection items, MenuCommandCollection commands)
		{
			foreach (MenuCommand command in commands)
			{
				if (!command.Visible)
					continue;
				MenuItem item = new MenuItem(command.Text);
				item.Enabled = command.Enabled;
				item.Checked = command.Checked;
				item.Break = command.Break;
				item.Shortcut = command.Shortcut;
				item.ShowShortcut = command.Shortcut != Shortcut.None;
				MenuCommand target = command;
				if (command.MenuCommands.Count > 0)
					AddItems(item.MenuItems, command.MenuCommands);
				else
					item.Click += delegate(object sender, EventArgs e) { m_Chosen = target; };
				item.Select += delegate(object sender, EventArgs e) { target.PerformSelect(); };
				items.Add(item);
			}
		}
	}
}
