/*
 * A UserControl base that turns on user painting with WinForms double buffering and stores an
 * alignment value and a child XY offset. Setting either value invalidates the control, so the next
 * paint sees it. It also owns a DoubleBuffer instance, which it disposes together with the
 * control.
 */
using System.Windows.Forms;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;
using System.Resources;
using System.Xml.Serialization;

namespace VelmeTro.Drawing
{
    public class LMSBufferedUserControl : System.Windows.Forms.UserControl, System.Windows.Forms.IContainerControl
    {
        protected EnumControlAlignment m_eControlAlignment;
        protected System.Drawing.Point m_XYOffset;
        protected DoubleBuffer m_DoubleBuffer = new DoubleBuffer();

        
        public LMSBufferedUserControl()
		{
            // Routing all drawing through the paint message and skipping the separate background
            // erase, together with DoubleBuffer, lets the control paint without flicker.
            this.SetStyle( ControlStyles.UserPaint |
                ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

            this.m_eControlAlignment = EnumControlAlignment.None;

            this.m_XYOffset = new System.Drawing.Point(0,0);
		}

        #region public Methodes

        public EnumControlAlignment ControlAlignment
        {
            get
            {
                return this.m_eControlAlignment;
            }
            set
            {
                this.m_eControlAlignment = value;
                this.Invalidate();
            }
        }
        #endregion


        #region Disposes Resources
        /// <summary> 
        /// Disposes the control. 
        /// </summary> 
        protected override void Dispose(bool disposing) 
        {
            base.Dispose(disposing);

            // The buffer is released only on explicit disposal, because managed objects must not
            // be touched from the finalizer path.
            if (disposing)
            {
                m_DoubleBuffer.Dispose();
            }
        }
       #endregion

        #region Properties
        /// <summary>
        /// Sets or gets the XY Offset off the child controls
        /// </summary>
        public System.Drawing.Point XYOffset
        {
            get
            {
                return this.m_XYOffset;
            }
            set
            {
                this.m_XYOffset = value;
                this.Invalidate();
            }
        }
        #endregion
    }
}
