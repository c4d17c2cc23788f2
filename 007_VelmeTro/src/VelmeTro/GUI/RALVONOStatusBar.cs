using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace VelmeTro.GUI {
    /// <summary>
    /// Status bar whose right-click menu is a RALVONOContextMenu held by this control, in place of
    /// the standard ContextMenu.
    /// </summary>
    public class RALVONOStatusBar : StatusBar {
        private RALVONOContextMenu m_ContextMenu;

        public RALVONOStatusBar() {
        }

        /// <summary>
        /// The base handler runs first. The menu opens only on a right-button release, and only
        /// when a menu has been assigned.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e) {
            base.OnMouseUp(e);
            if ((e.Button == MouseButtons.Right) && (m_ContextMenu != null)) {
                // e.X and e.Y are client coordinates, which match the control passed as the first
                // argument.
                this.m_ContextMenu.Show(this, new Point(e.X, e.Y));
            }
        }

        [Description("Gets or sets the RALVONOContextMenu associated with the control.")]
        [DefaultValue("")]
        [Category("Behavior")]
        [Browsable(false)]
        public RALVONOContextMenu RALVONOContextMenu {
            get { return m_ContextMenu; }
            set { m_ContextMenu = value; }
        }

        /// <summary>
        /// Hides the inherited ContextMenu, so the standard menu is never shown next to the
        /// RALVONOContextMenu.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new ContextMenu ContextMenu {
            get { return null; }
        }
    }
}
