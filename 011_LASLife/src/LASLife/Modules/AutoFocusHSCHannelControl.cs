/*
 * Custom buffered panel that paints a square head on the left and, in full size, a rounded gray
 * body to its right holding the left text. The head color comes from the enabled and selected
 * state, and an optional image is centered in the head. Property setters call Invalidate, and
 * OnPaint then resizes the control itself: to a Height-by-Height square when collapsed, or back to
 * the remembered width. That width is captured only when Size is set while Fullsize is true, so
 * set Size in full-size mode before collapsing.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace LASLife.Modules
{
	/// <summary>
	/// A class for a custom panel
	/// </summary>
	/// 
	public class AutoFocusHSCHannelControl : VelmeTro.Drawing.LMSBufferedPanel
	{
		protected Color	_clTextColorStandard = VelmeTro.General.LMSColor.B05;
		protected Color	_clTextColorDisabled = VelmeTro.General.LMSColor.AgateGray;

		protected Color	_clHeadStandard = VelmeTro.General.LMSColor.B05;
		protected Color	_clHeadSelected = VelmeTro.General.LMSColor.CoralRed;
		protected Color	_clHeadStandardDisabled = VelmeTro.General.LMSColor.B13;
		protected Color	_clHeadSelectedDisabled = VelmeTro.General.LMSColor.L_11;

		protected Size	_szCorner = new Size(20,20);
		protected string m_sLText = "";
		protected bool m_bFullsize = true;
		protected string m_sLUTName = "Blue";
		public string sLUTName
		{
			get { return m_sLUTName; }
			set { m_sLUTName = value; }
		}

		/// <summary>
		/// Width restored in full-size mode; stays 0 until Size is set while Fullsize is true.
		/// </summary>
		protected int		_origWidth;
		#region public members
		public bool Selected
		{
			get { return m_bSelected; }
			set 
			{ 
				m_bSelected = value; Invalidate(); 
			}
		}
		public bool Fullsize
		{
			get { return m_bFullsize; }
			set 
			{ 
				m_bFullsize = value; 
				Invalidate();
			}
		}
		public string TextLeft
		{
			get { return m_sLText; }
			set 
			{ 
				m_sLText = value;
				// Text is only drawn in full size, so a collapsed control skips the repaint.
				if (m_bFullsize)
				{
					Invalidate();
				}
			}
		}
		/// <summary>
		/// Hides the base Size with new, so assignments made through a base-type reference bypass
		/// the width capture.
		/// </summary>
		public new Size Size
		{
			get { return base.Size; }
			set 
			{  
				base.Size = value; 
				if (m_bFullsize)
				{
					_origWidth = base.Size.Width;

				}
			}
		}
		public Image Image
		{
			get 
			{ 
				return _imgStandard;
			}
			set 
			{ 
				_imgStandard = value;
				Invalidate(); 
			}
		}

		protected Image _imgStandard;
		#endregion
		#region class members
		protected bool m_bSelected;
		#endregion
		public AutoFocusHSCHannelControl()
		{
			Font = VelmeTro.General.FontHelper.GetUnivers57Font(8.0f, FontStyle.Regular);

		}
		/// <summary>
		/// Insets the rectangle by 5 per side and centers the measured text vertically; x ignores
		/// the text width and rClient.X. Example: rc height 39 gives inset height 29, and text
		/// height 13 gives y = 5 + 8 = 13 and x = 29 + 25 = 54.
		/// </summary>
		private PointF GetTextPoint(string s, Rectangle rClient, Font f)
		{
			rClient.Inflate(-5,-5);
			PointF res = new PointF(0.0f,0.0f);

			Graphics gResult = Graphics.FromHwnd(this.Handle);
			SizeF size = gResult.MeasureString(s, f);
			gResult.Dispose();

			float y = ((float)rClient.Y) + ((float)rClient.Height -size.Height)/2.0f;
			res = new PointF((float)rClient.Height + 25, y);
			return res;
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);
			Graphics g	= e.Graphics;

			g.SmoothingMode = SmoothingMode.AntiAlias;

			// Side is Height - 1 so the one-pixel outline stays inside the client area.
			Rectangle rcHead = new Rectangle(0,0,Height - 1, Height - 1);
			if(m_bFullsize == false)
			{
				// Goes through the Size setter above; in full size it just rewrites _origWidth
				// with itself.
				this.Size = new Size(Height, Height);
			}
			else
			{
				this.Size = new Size(_origWidth, Height);
				
			}

			Color clHead;
			if(Enabled)
			{
				if(m_bSelected)
				{
					clHead = _clHeadSelected;
				}
				else
				{
					clHead = _clHeadStandard;
				}
			}
			else
			{
				if(m_bSelected)
				{
					clHead = _clHeadSelectedDisabled;
				}
				else
				{
					clHead = _clHeadStandardDisabled;
				}
			}

			VelmeTro.Drawing.Draw.SpecialFillRoundedRect(g, clHead, rcHead, _szCorner, VelmeTro.GUI.RoundedCorner.TopLeft | VelmeTro.GUI.RoundedCorner.BottomLeft);
			VelmeTro.Drawing.Draw.SpecialRoundedRect(g, VelmeTro.General.LMSColor.White, rcHead, _szCorner,VelmeTro.GUI.RoundedCorner.TopLeft | VelmeTro.GUI.RoundedCorner.BottomLeft);
			
			if(m_bFullsize)
			{
				// Body starts one pixel right of the head. Example: Width 200, Height 40 gives
				// head 39, rc at x 40, width 159.
				Rectangle rc = new Rectangle(rcHead.Width+1, 0, Width - rcHead.Width - 2 , Height -1);
				VelmeTro.Drawing.Draw.SpecialFillRoundedRect(g, VelmeTro.General.LMSColor.GrayWhite, rc, new Size(20,20), VelmeTro.GUI.RoundedCorner.TopRight|VelmeTro.GUI.RoundedCorner.TopLeft|VelmeTro.GUI.RoundedCorner.BottomLeft);
				VelmeTro.Drawing.Draw.SpecialRoundedRect(g, VelmeTro.General.LMSColor.BlackBlue, rc, new Size(20,20), VelmeTro.GUI.RoundedCorner.TopRight|VelmeTro.GUI.RoundedCorner.TopLeft|VelmeTro.GUI.RoundedCorner.BottomLeft);
			
				g.TextRenderingHint = VelmeTro.General.ResourceObjects.Instance.TextRenderingHint;
				g.TextContrast = VelmeTro.General.ResourceObjects.Instance.TextContrast;
				if(Enabled)
				{
					g.DrawString(m_sLText, Font, new SolidBrush(_clTextColorStandard), GetTextPoint(m_sLText, rc, Font));
				}
				else
				{
					g.DrawString(m_sLText, Font, new SolidBrush(_clTextColorDisabled), GetTextPoint(m_sLText, rc, Font));
				}
			}

			if(_imgStandard != null)
			{
				Rectangle rcImage = GetImageRect(rcHead);
				if(Enabled)
				{
					g.DrawImage(_imgStandard, rcImage);
				}
				else
				{
					// Disabled image is drawn at its native size, using the head color as
					// background.
					ControlPaint.DrawImageDisabled(g, _imgStandard, rcImage.X, rcImage.Y, clHead);
				}
			}
		}

		#region public methods
		#endregion
		/// <summary>
		/// Centers the image in the head with integer division: head 39 and image 16 give offset
		/// 11. Images larger than the head get negative offsets; with no image, the result is
		/// empty.
		/// </summary>
		private Rectangle GetImageRect(Rectangle rcHead)
		{
			Rectangle res = new Rectangle();
			if(_imgStandard != null)
			{
				int x = (rcHead.Width-_imgStandard.Width)/2;
				int y = (rcHead.Height-_imgStandard.Height)/2;

				res = new Rectangle(x, y, _imgStandard.Width, _imgStandard.Height);
			}
			return res;
		}
	}
}
