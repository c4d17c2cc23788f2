using System;
using System.Windows.Forms;
using VelmeTro.GUI;
using System.Drawing;
using LASAF.GISTWizard;

namespace LASAF.GISTWizard
{
	/// <summary>
	/// Scrollable tab hosting the GIST offline detection processing
	/// </summary>
	public class ScrollableGISTTabOfflineDetection : RALVONOScrollPanel
	{
        GISTProcessingTabOfflineDetection m_TabRastLSM;

        #region Constructor
        /// <summary>
        /// Simple Constructor which creates the hosted tab and adds it to the scroll panel.
        /// </summary>
		public ScrollableGISTTabOfflineDetection()
        {
            Name = "ScrollableGISTTabOfflineDetection";
            Text = ToString();
            m_TabRastLSM = new GISTProcessingTabOfflineDetection();

            // The hosted tab is placed at the origin and sized by itself rather than docked, so
            // the panel can scroll when the tab is larger than the visible area.
            AutoScroll = true;
			AddControl(m_TabRastLSM);
			ScrollBarWidth = 12;
        }
        #endregion

        #region Dispose, OnHandleCreated and so on
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// Gets the background color for the control.
        /// </summary>
        public override Color BackColor 
        {
            get 
            {
                // The getter always returns this fixed color, so assigning BackColor has no effect
                // on the value read back.
                return VelmeTro.General.LMSColor.AgateGray;
            }
        }

        /// <summary>
        /// Called when the control's handle is created.
        /// </summary>
        /// <param name="e">
        /// An <see cref="T:System.EventArgs"/> that contains the event data.
        /// </param>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e); // at first invoke the base class

            // Guards against a handle created before the hosted tab exists; the later handlers
            // have no such check and rely on the constructor having run.
            if(m_TabRastLSM != null)
            {
              m_TabRastLSM.Location = new Point(0,0);
              // Undoes any docking so that the fixed size set in OnVisibleChanged and OnResize
              // decides the scroll range.
              m_TabRastLSM.Dock = DockStyle.None;
            }
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.VisibleChanged"/> event.
        /// 
        /// </summary>
        /// <param name="e">
        /// A <see cref="T:System.EventArgs"/> that contains the event data. 
        /// </param>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // The position and size are set again on every show and resize, because the tab
            // reports its own required size through GetSizeOfModule.
            m_TabRastLSM.Location = new Point(0,0);
            m_TabRastLSM.Size = m_TabRastLSM.GetSizeOfModule();
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.Resize"/> event.
        /// 
        /// </summary>
        /// <param name="e">
        /// A <see cref="T:System.EventArgs"/> that contains the event data. 
        /// </param>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            m_TabRastLSM.Location = new Point(0,0);
            m_TabRastLSM.Size = m_TabRastLSM.GetSizeOfModule();
        }
        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.Paint"/> event.
        /// 
        /// </summary>
        /// <param name="e">
        /// A <see cref="T:System.Windows.Forms.PaintEventArgs"/> that contains the event data. 
        /// </param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }

        #endregion
  }
}
