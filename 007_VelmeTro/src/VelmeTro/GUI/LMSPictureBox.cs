using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace VelmeTro.GUI
{
    /// <summary>
    /// Represents a <see cref="System.Windows.Forms.PictureBox"/> control and provides background image and context menu support.
    /// </summary>
    public class LMSPictureBox : PictureBox
    {
        /// <summary>
        /// Shown on right mouse-up in place of the standard ContextMenu.
        /// </summary>
        private RALVONOContextMenu m_ContextMenu;

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never)] 
        new public ContextMenu ContextMenu
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Gets or sets the LMSContextMenu associated with the control.
        /// </summary>
        [Browsable(false), Category("Behavior"), DefaultValue(""), Description("Gets or sets the RALVONOContextMenu associated with the control.")]
        public RALVONOContextMenu LMSContextMenu
        {
            get
            {
                return this.m_ContextMenu;
            }
            set
            {
                this.m_ContextMenu = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the LMSPictureBox class.
        /// </summary>
        public LMSPictureBox()
            : base()
        {
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp (e);
            // Opened at the cursor point in client coordinates, after base handling.
            if(e.Button == MouseButtons.Right && this.m_ContextMenu != null)
                this.m_ContextMenu.Show(this, new Point(e.X, e.Y));
        }

    }
}
