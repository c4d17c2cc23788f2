/*
 * Shows a borderless 300 by 100 form that paints bold text inside a black frame, with OK and
 * Cancel buttons created hidden and disabled. Callers switch each button on through EnableOKButton
 * or EnableCancelButton, and OnResize places the buttons side by side when both are on, or centres
 * the one that is. Text, alignment and font size are only stored, so a change shows on the next
 * repaint.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro;
using VelmeTro.GUI;

namespace LASLife.Modules
{
	internal class ColorCameraWBRunningForm :Form
	{
		public LMSButton m_ButtonCancel;
		public LMSButton m_ButtonOK;

		/// <summary>
		/// These flags, not the buttons' own state, decide the layout in OnResize.
		/// </summary>
		bool m_bEnableCancelButton;
		bool m_bEnableOKButon;
		string m_sDisplayText = "";

		int m_nButonWidth = 60;
		public StringAlignment m_StringAlignment = StringAlignment.Center;
		public int m_nFontSize = 12;

		public ColorCameraWBRunningForm()
		{
			Text = "LAS AF";
			MaximizeBox = false;
			MinimizeBox = false;
			// Changing the size here raises OnResize before either button exists, which is why
			// OnResize checks both for null.
			Width = 300;
			Height = 100;
			FormBorderStyle = FormBorderStyle.None;

			Focus();
			CenterToScreen();
			BringToFront();
			UpdateZOrder();
			// Size is set first because button positions use Width and Height, and Cancel must
			// come before OK since OK's position reads m_ButtonCancel.Height.
			CreateCancelButton();
			CreateOKButton();
		}

		public String DisplayText
		{
			get {return m_sDisplayText;}
			set {m_sDisplayText = value;}
		}

		public StringAlignment TextAlignment
		{
			get {return m_StringAlignment;}
			set {m_StringAlignment = value;}
		}

		public int FontSize
		{
			get {return m_nFontSize;}
			set {m_nFontSize = value;}
		}

		public bool EnableCancelButton
		{ 
			get {return m_bEnableCancelButton;}
			set 
			{
				// Enabled and Visible change together; the button's position is only recalculated
				// on the next resize.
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
			get {return m_bEnableOKButon;}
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


		protected void CreateCancelButton()
		{
			m_ButtonCancel = new LMSButton();
			m_ButtonCancel.Text = "Cancel";
			m_ButtonCancel.Width = m_nButonWidth;
			m_ButtonCancel.Location = new Point(Width/2 + 10, Height - m_ButtonCancel.Height * 2);
			m_ButtonCancel.Enabled = false;
			m_ButtonCancel.Visible = false;
			Controls.Add(m_ButtonCancel);
		}

		protected void CreateOKButton()
		{
			m_ButtonOK = new LMSButton();
			m_ButtonOK.Text = "OK";
			m_ButtonOK.Width = m_nButonWidth;
			m_ButtonOK.Location = new Point(Width/2 - m_nButonWidth - 10, Height - m_ButtonCancel.Height * 2);
			m_ButtonOK.Enabled = false;
			m_ButtonOK.Visible = false;
			Controls.Add(m_ButtonOK);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			
			if (m_ButtonCancel != null && m_ButtonOK != null)
			{
				// With width 300 and button width 60, Cancel goes to x 160 and OK to x 80; a
				// single button goes to x 120, centred on 150.
				if (m_bEnableCancelButton && m_bEnableOKButon)
				{
					m_ButtonCancel.Location = new Point(Width/2 + 10, Height - m_ButtonCancel.Height - 5);
					m_ButtonOK.Location = new Point(Width/2 - m_nButonWidth - 10, Height - m_ButtonCancel.Height - 5);
				}
				else if (m_bEnableCancelButton)
				{
					m_ButtonCancel.Location = new Point(Width/2 - m_nButonWidth/2, Height - m_ButtonCancel.Height - 5);
				}
				else if (m_bEnableOKButon)
				{
					m_ButtonOK.Location = new Point(Width/2 - m_nButonWidth/2, Height - m_ButtonCancel.Height - 5);
				}
			}
		}

		protected override void OnPaint (PaintEventArgs e)
		{
			base.OnPaint (e);

			StringFormat strFormat = new StringFormat();
			strFormat.LineAlignment = StringAlignment.Center;
			strFormat.Alignment = m_StringAlignment;
			float[] m_TabStops = {15.0f, 15.0f};
			strFormat.SetTabStops(0.0f,m_TabStops);

			Graphics g = e.Graphics;
			// Width-1 and Height-1 keep the right and bottom edges of the frame inside the
			// drawable area.
			g.DrawRectangle(Pens.Black, 0, 0, Width-1, Height-1);
			// The text box ends one button height above the bottom, so the centred text stays
			// clear of the buttons.
			g.DrawString(m_sDisplayText, new Font("Microsoft Sans Serif", m_nFontSize, FontStyle.Bold), new SolidBrush(Color.Black), new RectangleF(10, 5, Width-20, Height-10-m_ButtonOK.Height), strFormat);
			
			BringToFront();
		}
	}
}
