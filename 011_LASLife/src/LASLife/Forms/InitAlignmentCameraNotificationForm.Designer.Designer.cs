using System;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.GUI;
using LASLife.Modules;

namespace LASLife.Forms
{
	/// <summary>
	/// Summary description for InitAlignmentCameraNotificationForm.
	/// </summary>
	class InitAlignmentCameraNotificationForm : System.Windows.Forms.Form
	{
		public LMSButton m_ButtonCancel = null;
		public LMSButton m_ButtonOK = null;
		
		private bool m_bEnableCancelButton = false;
		private bool m_bEnableOKButon = false;
		
        /// <summary>
        /// DisplayText
        /// </summary>
        string m_sDisplayText = "";

        /// <summary>
        /// ButtonWidth
        /// </summary>
        int m_nButonWidth = 60;

        /// <summary>
        /// Alignment
        /// </summary>
        public StringAlignment m_StringAlignment = StringAlignment.Center;

        /// <summary>
        /// FontSizeTitle
        /// </summary>
        public int m_nFontSize = 12;


		public InitAlignmentCameraNotificationForm()
		{
			this.Text = "LAS AF";
            MaximizeBox = false;
            MinimizeBox = false;

			this.Width = 300;
			this.Height = 100;
					
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			Focus();
			CenterToScreen();
			BringToFront();
			//ALWAYS NEED TO CALL UPDATE ZORDER 
			UpdateZOrder();
			CreateCancelButton();
			CreateOKButton();
			
			
		}

		       
        /// <summary>
        /// Text to display
        /// </summary>
        public string DisplayText
        {
            get
            {
                return m_sDisplayText;
            }
            set
            {
                m_sDisplayText = value;
            } 
        }

        /// <summary>
        /// Alignment of title
        /// </summary>
        public StringAlignment TextAlignment
        {
            get
            {
                return m_StringAlignment;
            }
            set
            {
                m_StringAlignment = value;
            }
        }


        /// <summary>
        /// FontSize
        /// </summary>
        public int FontSize
        {
            get
            {
                return m_nFontSize;
            }
            set
            {
                m_nFontSize = value;
            }
        }

		
		public bool EnableCancelButton
		{
			get
			{
				return m_bEnableCancelButton;
			}
			set
			{
				m_bEnableCancelButton = value;
                if (m_ButtonCancel != null)
                {
                    m_ButtonCancel.Enabled = m_bEnableCancelButton;
                    m_ButtonCancel.Visible = m_bEnableCancelButton;
                }				
			}
		}
		
		public bool EnableOKButton
		{
			get
			{
				return m_bEnableOKButon;
			}
			set
			{
				m_bEnableOKButon = value;
                if (m_ButtonOK != null)
                {
                    m_ButtonOK.Enabled = m_bEnableOKButon;
                    m_ButtonOK.Visible = m_bEnableOKButon;
                }				
			}
		}


        /// <summary>
        /// Creates the cancel button (bottom, right of center)
        /// </summary>
        protected void CreateCancelButton()
        {
			m_ButtonCancel = new LMSButton ();
            m_ButtonCancel.Text = "Cancel";                 
			m_ButtonCancel.Width = m_nButonWidth;
			m_ButtonCancel.Location = new Point(this.Width/2+10, this.Height- m_ButtonCancel.Height*2);
			m_ButtonCancel.Enabled = false;
			m_ButtonCancel.Visible = false;
			Controls.Add(m_ButtonCancel);
        }

		/// <summary>
        /// Creates the OK button (bottom, left of center)
        /// </summary>
        protected void CreateOKButton()
        {
			m_ButtonOK = new LMSButton ();
            m_ButtonOK.Text = "OK";
			m_ButtonOK.Width = m_nButonWidth;

			m_ButtonOK.Location = new Point(this.Width/2-m_nButonWidth-10, this.Height- m_ButtonCancel.Height*2);
			m_ButtonOK.Enabled = false;
			m_ButtonOK.Visible = false;
			Controls.Add(m_ButtonOK);
			}
        /// <summary>
        /// On resize form, update button locations
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            if (m_ButtonCancel != null)
            {
				m_ButtonCancel.Location = new Point(this.Width/2+10, this.Height- m_ButtonCancel.Height-5);
            }

			if (m_ButtonOK != null)
            {
				m_ButtonOK.Location = new Point(this.Width/2-m_nButonWidth-10, this.Height- m_ButtonCancel.Height-5) ;
			}
        }

        /// <summary>
        /// On paint, update title and bounding rectangle
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            
            // Set alignment of title
            StringFormat stringFormat = new StringFormat ();
            stringFormat.LineAlignment = StringAlignment.Center;
            stringFormat.Alignment = m_StringAlignment;

            Graphics g = e.Graphics;

            // Draws boundary
            g.DrawRectangle(Pens.Black, 0, 0, this.Width-1, this.Height-1);            
            // Draw title
            g.DrawString(m_sDisplayText,
                         new Font("Microsoft Sans Serif",m_nFontSize,FontStyle.Bold),
                         new SolidBrush(Color.Black),
                         new RectangleF(5,0,this.Width-5,this.Height),stringFormat);
            //ALWAYS NEED TO CALL BRINGTOFRONT TO MAKE SURE
            //THE FORM IS NOT DRAWN BEHIND THE 3D STATUS BAR
            BringToFront();
        }
    }
}
