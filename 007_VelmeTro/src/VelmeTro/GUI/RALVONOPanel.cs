/*
 * Panel that can paint with rounded corners and opens its own context menu type on right-click.
 * CornerStyle chooses between square and rounded painting, and OnPaint draws the rounded shape
 * over the base painting. The standard ContextMenu property is hidden and always reads null, so
 * menus go through RALVONOContextMenu, which LMSContextMenu also reaches.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.GUI;
using VelmeTro.Drawing;
using VelmeTro.SubControls;

namespace VelmeTro.GUI
{
    [
        ToolboxItem(true),
		ToolboxBitmap(typeof(RALVONOPanel), "RALVONOPanel.bmp")
    ]

    public class RALVONOPanel : LMSBufferedPanel
    {
        #region "Attributes"
        private RALVONOContextMenu m_ContextMenu = null;
        #endregion

        #region "Public Enums"

        /// <summary>
        /// Only two distinct values exist; every alias equals Square or Rounded, so
        /// CornerStyles.All compares equal to Rounded in OnPaint.
        /// </summary>
        public enum CornerStyles
        {
            Square,
            Rounded,
            // Other spellings of the two styles.
            None = Square,
            NONE = Square,
            NoRoundedCorners = Square,
            Normal = Square,
            Regular = Square,
            All = Rounded,
            AllEdgesRounded = Rounded
        }

        #endregion

        #region "Protected Attributes"

        protected CornerStyles m_CornerStyle = CornerStyles.Square;
        #endregion

        #region "Constructor"

        /// <summary>
        /// Leaves the double-buffer styles as the base class sets them.
        /// </summary>
        public RALVONOPanel()
        {
        }

        /// <summary>
        /// A panel that paints through a back buffer (bDoubleBuffered) or straight to the
        /// screen.
        /// </summary>
        public RALVONOPanel(bool bDoubleBuffered)
        {
            // Passing false switches both buffering styles off.
            this.SetStyle(ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, bDoubleBuffered);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
        #endregion

        #region "Event-Handling"

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            // The menu opens at the click point in this control's client coordinates; without a
            // menu a right click only reaches the base handler.
            if (e.Button == MouseButtons.Right && m_ContextMenu != null)
            {
                m_ContextMenu.Show(this, new Point(e.X, e.Y));
            }
        }
        #endregion

        #region "Public Properties"

        [Browsable(true)]
        [DefaultValue("Square")]
        [Description("Determines type of corner used by the panel.")]
        [Category("Appearance")]
        public CornerStyles CornerStyle
        {
            get
            {
                return m_CornerStyle;
            }
            set
            {
                // No repaint is requested here, so a new style shows on the next paint.
                m_CornerStyle = value;
            }
        }

        [Browsable(false)]
        [DefaultValue("")]
        [Description("Gets or sets the RALVONOContextMenu associated with the control.")]
        [Category("Behavior")]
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

        /// <summary>
        /// The same menu as RALVONOContextMenu, under the library's second prefix.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public RALVONOContextMenu LMSContextMenu
        {
        	// Reads and writes the same field as RALVONOContextMenu, so setting either replaces
        	// the menu for both.
        	get { return RALVONOContextMenu; }
        	set { RALVONOContextMenu = value; }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        new public System.Windows.Forms.ContextMenu ContextMenu
        {
            // Always null, and with no setter the standard menu cannot be assigned through this
            // property.
            get
            {
                return null;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Square panels keep the base painting untouched.
            if (m_CornerStyle == CornerStyles.Rounded)
            {
                Graphics g = e.Graphics;
                using (Brush bck = new SolidBrush(Parent.BackColor))
                {
                    // The whole client area is first filled with the parent's back color, then the
                    // body in the panel's own BackColor is drawn over it with a 25 by 25 corner
                    // size, so the corners show the parent's color.
                    g.FillRectangle(bck, ClientRectangle);
                    Draw.FillRoundedRectangle(g, BackColor, ClientRectangle, new Size(25, 25), true);
                }
            }

        }
        #endregion
    }
}
