using System;
using System.Windows.Forms;
using System.Drawing;

using VelmeTro.GUI;
using VelmeTro.General;


using SoftwarePatterns;
using LASLife.GUI;


namespace LASAF.GISTWizard
{
    /// <summary>
    /// Docu provides a scrollable Panel for GISTMethodTab controls.
    /// </summary>
    public class ScrollableGISTTabDisplay : RALVONOScrollPanel
    {
        //the displayed tab control
        GISTProcessingTabDisplay m_TabDisplay;

        /// <summary>
        /// Docu constructor of the ScrollableGISTTabDisplay class
        /// </summary>
        public ScrollableGISTTabDisplay()
        {
            Name = "ScrollableGISTTabDisplay";
            Text = this.ToString();

            m_TabDisplay = new GISTProcessingTabDisplay();

            // AutoScroll lets the panel scroll when the tab display reports a size larger than the
            // visible area.
            AutoScroll = true;
            AddControl(m_TabDisplay);

            ScrollBarWidth = 12;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// Docu overload of BackColor property. Now the BackColor is the AgateGray color.
        /// </summary>
        public override Color BackColor
        {
            get
            {
                return LMSColor.AgateGray;
            }
        }

        /// <summary>
        /// Docu overload of OnHandleCreated function to perform init routines of the control.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            if (m_TabDisplay != null)
            {
                // The display is pinned to the origin and undocked so its own size, not the panel
                // size, sets the scroll range.
                m_TabDisplay.Location = new Point(0, 0);
                m_TabDisplay.Dock = DockStyle.None;
            }
        }

        /// <summary>
        /// Docu overload of OnVisibleChanged function to change the layout upon visible changes of the control.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            //resize control to visible content area
            m_TabDisplay.Location = new Point(0, 0);
            // The size comes from the display content each time the panel is shown, so content
            // changed while hidden gets its scroll range back.
            m_TabDisplay.Size = m_TabDisplay.GetSizeOfModule();
        }

        /// <summary>
        /// Docu overload of OnResize function to change the layout upon resizing of the control.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            //resize control to visible content area
            m_TabDisplay.Location = new Point(0, 0);
            // Recomputed on every resize, as the content size may change with the panel width.
            m_TabDisplay.Size = m_TabDisplay.GetSizeOfModule();
        }

        /// <summary>
        /// Docu overload of the OnPaint function to pass a buffer context to the modules
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }
	}
}
