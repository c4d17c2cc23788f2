/*
 * Shows a list of menu commands as a popup at a point given in a control's client coordinates.
 * Each Show converts the point to screen coordinates, raises Popup, builds a new PopupMenu and
 * runs TrackPopup over MenuCommands. Visible is set to true before that call and back to false
 * after it returns. Hide dismisses the most recently created popup, so it needs a prior Show.
 */
using System;
using System.ComponentModel;
using System.Drawing;

using VelmeTro.SubControls;
using VelmeTro.Collections;
using VelmeTro.Delegates;
using VelmeTro.Win32;

namespace VelmeTro.GUI
{
    [ToolboxItem(true)]
    [ToolboxBitmap(typeof(RALVONOContextMenu), "RALVONOContextMenu.bmp")]
	public class RALVONOContextMenu : Component
	{
		#region members
		protected bool                      _allowLayeredShadow = true;

        protected MenuCommandCollection		m_MenuCommands = new MenuCommandCollection();
        protected PopupMenu					m_PopupMenu;

		private bool						isVisible;

		#endregion

		#region events
        [Browsable(true)]
        [Description("Occurs before the context menu is displayed.")]
		public event System.EventHandler Popup;
		#endregion

		#region constructor / destructor
		public RALVONOContextMenu()
		{
		}
		#endregion
	
		#region public methods
		public void Show(System.Windows.Forms.Control control, System.Drawing.Point pos)
		{
			Point control_pos = control.PointToScreen(pos);

			// Raised before the menu is built, so handlers can still edit MenuCommands for this
			// showing.
			SendPopupEvent();

			// The field keeps only the latest menu, which is the one Hide reaches.
			this.m_PopupMenu = new PopupMenu();
			this.m_PopupMenu.AllowLayeredShadow = this.AllowLayeredShadow;

            int index = 0;

			isVisible = true;
			this.m_PopupMenu.TrackPopup(control_pos,new System.Drawing.Point(0,0),m_MenuCommands,0,false,(LMSMainMenu)null,true,ref index);
			isVisible = false;
		}

		/// <summary>
		/// Works like the two-argument Show, but the shadow setting comes from the argument and
		/// AllowLayeredShadow is left unchanged.
		/// </summary>
		public void Show(System.Windows.Forms.Control control, System.Drawing.Point pos, bool bAllowLayeredShadow)
		{
			Point control_pos = control.PointToScreen(pos);
			
			SendPopupEvent();
			
			this.m_PopupMenu = new PopupMenu();
			this.m_PopupMenu.AllowLayeredShadow = bAllowLayeredShadow;
			
			int index = 0;
            
			isVisible = true;
			this.m_PopupMenu.TrackPopup(control_pos,new System.Drawing.Point(0,0),m_MenuCommands,0,false,(LMSMainMenu)null,true,ref index);
			isVisible = false;
		}

		public void Hide()
		{
			this.m_PopupMenu.Dismiss();
		}
		#endregion

		#region private methods
		private void SendPopupEvent()
		{
			if(this.Popup != null)
			{
				System.EventArgs e = new EventArgs();
				this.Popup(this,e);
			}
		}
		#endregion

		#region property
        [Description("Gets a value indicating the collection of MenuCommands objects associated with the menu.")]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        [Category("Behaviour")]
		public MenuCommandCollection MenuCommands
		{
			get {return m_MenuCommands;}
		}

		[Browsable(false)]
        [Description("Gets a value representing the window handle for the menu.")]
		public IntPtr Handle
		{
			get{return WindowsAPI.GetSafeHwnd();}
		}

		[DefaultValue(true)]
        [Category("Behaviour")] 
		public bool AllowLayeredShadow
		{
			get{return _allowLayeredShadow;}
			set{_allowLayeredShadow = value;}
		}

		/// <summary>
		/// Setting it has no effect on a shown menu; it only overwrites the flag that Show also
		/// writes.
		/// </summary>
		public bool Visible
		{
			get{return isVisible;}
			set{isVisible = value;}
		}
		#endregion
	}
}
