/*
 * Paints a 16-pixel round status lamp centred in the control. When the control is enabled, the
 * lamp is filled with a color chosen from the ActiveColorStatus enum and outlined in black. When
 * it is disabled, the lamp is light gray with a gray outline. Setting ActiveColorStatus stores the
 * value and invalidates, so the next paint shows it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace LASAF.Modules
{
    public class RoundColorStatusLEDControl: System.Windows.Forms.Control
    {
        // Properties
        public BRABETIX.EAFCLEDColor ActiveColorStatus
        {
            set { 
                m_eActiveColorStatus = value;
                Invalidate();
            }
            get{
                return m_eActiveColorStatus;
            }
        }
        /// <summary>
        /// Fill colors for each status. Off, and any status not listed in the switch, both use the
        /// dark gray.
        /// </summary>
        protected Color m_colStatusRed = Color.FromArgb(255, 31, 2);
        protected Color m_colStatusGreen = Color.FromArgb(73, 245, 73);
        protected Color m_colStatusOrange = Color.FromArgb(255, 157, 31);
        protected Color m_colStatusOff = Color.DarkGray;
        protected Color m_colStatusDisabled = Color.LightGray;
                
        protected Pen m_penBorder;
        protected Pen m_penBorderDisabled;
        protected Brush m_brushBorder = new SolidBrush(Color.Black);
        protected Brush m_brushBorderDisabled = new SolidBrush(Color.Gray);
        protected BRABETIX.EAFCLEDColor m_eActiveColorStatus;
        
        // Constructor
        public RoundColorStatusLEDControl()
        {
            // Without this style, setting a transparent BackColor on a Control throws, so the lamp
            // could not be shown over its parent's background.
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            m_penBorder = new Pen(m_brushBorder, 1.0f);
            m_penBorderDisabled = new Pen(m_brushBorderDisabled, 1.0f);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            int iDiameter = 16;  
            // Centring offset: a 30×20 client area gives x 7 and y 2. A client area smaller than
            // 16 gives negative offsets, and the circle is clipped.
            int iStatusPosX = (ClientRectangle.Width - iDiameter) / 2;
            int iStatusPosY = (ClientRectangle.Height - iDiameter) / 2;
            Graphics g = e.Graphics;
            Rectangle rectStatus = new Rectangle(ClientRectangle.X + iStatusPosX, ClientRectangle.Y + iStatusPosY, iDiameter, iDiameter);
            // Antialiasing smooths the edge of the circle.
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
    
            Brush brDrawBrush = null;
            // The disabled state overrides any status color.
            if(Enabled == true)
            {
                switch(m_eActiveColorStatus)
                {
                    case BRABETIX.EAFCLEDColor.Red:
                        brDrawBrush = new SolidBrush(m_colStatusRed);
                        break;
                    case BRABETIX.EAFCLEDColor.Green:
                        brDrawBrush = new SolidBrush(m_colStatusGreen);
                        break;
                    case BRABETIX.EAFCLEDColor.Orange:
                        brDrawBrush = new SolidBrush(m_colStatusOrange);
                        break;
                    case BRABETIX.EAFCLEDColor.Off:
                        brDrawBrush = new SolidBrush(m_colStatusOff);
                        break;
                    default:
                        brDrawBrush = new SolidBrush(m_colStatusOff);
                        break;
                }
            }
            else
            {
                brDrawBrush = new SolidBrush(m_colStatusDisabled);    
            }

            g.FillEllipse(brDrawBrush, rectStatus);
            if (Enabled == true)
            {
                g.DrawEllipse(m_penBorder, rectStatus);
            }
            else
            {
                g.DrawEllipse(m_penBorderDisabled, rectStatus);
            }
        }
    }
}
