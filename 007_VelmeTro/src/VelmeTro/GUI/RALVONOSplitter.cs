/*
 * Splitter that opens a RALVONOContextMenu at the pointer when the right mouse button is released,
 * while its standard ContextMenu property is hidden and always reads null.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using VelmeTro.SubControls;

namespace VelmeTro.GUI
{
	public class RALVONOSplitter : Splitter
	{
		private RALVONOContextMenu m_ContextMenu=null;

		public RALVONOSplitter()
		{
		}

		protected override void OnMouseUp(MouseEventArgs e) 
		{
			base.OnMouseUp(e);

			// Without a menu a right click only reaches the base handler.
			if(e.Button == MouseButtons.Right && m_ContextMenu != null)
			{
				m_ContextMenu.Show(this,new Point(e.X, e.Y));
			}
		}
		[
			Browsable(false),
			DefaultValue(""),
				Description("Gets or sets the RALVONOContextMenu associated with the control."),
				Category("Behavior"),
		]
			public RALVONOContextMenu RALVONOContextMenu
		{
			get
			{
				return m_ContextMenu;
			}
			set
			{
				m_ContextMenu = value;
			}
		}
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), 
        Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never)
        ]
        new public System.Windows.Forms.ContextMenu ContextMenu
        {
            // No setter exists, so a standard menu cannot be assigned through this property.
            get
            {
                return null;
            }
        }
    }
}
