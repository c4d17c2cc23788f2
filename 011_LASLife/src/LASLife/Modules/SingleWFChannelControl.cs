/*
 * Draws a channel button as a rounded head square, plus a rounded body with left-aligned text when
 * Fullsize is on, and shows a context menu on right-click. The head colour comes from the Enabled
 * and Selected states together. An optional image is centred in the head, greyed when the control
 * is disabled. The Size setter and OnPaint cooperate: a width set while fullsize is remembered,
 * and each paint either collapses the control to a Height-by-Height square or restores that
 * remembered width.
 */
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

using VelmeTro;
using VelmeTro.General;
using VelmeTro.GUI;
using VelmeTro.Drawing;

namespace LASLife.Modules
{
	/// <summary>
	/// Summary description for SingleWFChannelControl.
	/// </summary>
	public class SingleWFChannelControl : LMSBufferedPanel
	{

		protected Color _clTextColorStandard = LMSColor.B05;
		protected Color _clTextColorDisabled = LMSColor.AgateGray;
		protected Color _clHeadStandard = LMSColor.B05;
		protected Color _clHeadSelected = LMSColor.CoralRed;
		protected Color _clHeadStandardDisabled = LMSColor.B13;
		protected Color _clHeadSelectedDisabled = LMSColor.L_11;

		protected Size _szCorner = new Size(20, 20);
		protected string m_sLText = "";
		/// <summary>
		/// Width saved by the Size setter while fullsize; OnPaint restores it when Fullsize is
		/// switched back on, so it stays 0 until a Size is assigned in fullsize mode.
		/// </summary>
		protected int _origWidth = 0;

		protected bool m_bFullsize = true;
		protected Image _imgStandard = null;
		protected bool m_bSelected = false;

		protected string m_sLUTName = "Blue";
		public string sLUTName
		{
			get
			{
				return m_sLUTName;
			}
			set 
			{
				m_sLUTName = value;
			}
		}

		/// <summary>
		/// if this button is still selected
		/// </summary>
		public bool Selected
		{
			get
			{
				return m_bSelected;
			}
			set 
			{
				m_bSelected = value;
				// The LUT button is assigned from outside, so it may still be null; when present
				// it is usable only while this channel is selected.
				if(m_LUTButton != null)
					m_LUTButton.Enabled = m_bSelected;
				Invalidate();
			}
		}

		/// <summary>
		/// controls if this button is to display with "box" or only the head
		/// </summary>
		public bool Fullsize
		{
			get
			{
				return m_bFullsize;
			}
			set 
			{
				m_bFullsize = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Left Text
		/// </summary>
		public string TextLeft
		{
			get
			{
				return m_sLText;
			}
			set 
			{
				m_sLText = value;
				// Text is drawn only in the body, so a collapsed control needs no repaint.
				if(m_bFullsize)
					Invalidate();
			}
		}

		/// <summary>
		/// size of this button
		/// </summary>
		public new Size Size
		{
			
			get 
			{
				return base.Size;
			}
			set 
			{
				base.Size = value;

				// Only fullsize widths are recorded, because OnPaint assigns a square size when
				// collapsed and that square width must not replace the saved one.
				if(m_bFullsize)
					_origWidth = base.Size.Width;
			}
		}


		/// <summary>
		/// image of this button
		/// </summary>
		public Image Image
		{
			get
			{
				return _imgStandard;
			}
			set 
			{
				_imgStandard = value;
				// refresh me
				Invalidate();
			}
		}

		protected LMSPictureBox m_pictBoxLUT = null;
		public LMSPictureBox LUTPictureBox
		{
			get
			{
				return m_pictBoxLUT;
			}
			set
			{
				m_pictBoxLUT = value;
			}
		}

		protected RALVONOContextMenu m_LMSContextMenu = null;
		public RALVONOContextMenu LMSContextMenu
		{
			get
			{
				return this.m_LMSContextMenu;
			}
			set
			{
				this.m_LMSContextMenu = value;
			}
		}

		protected LMSButton m_LUTButton = null;
		public LMSButton LUTButton
		{
			get
			{
				return this.m_LUTButton;
			}
			set
			{
				this.m_LUTButton = value;
			}
		}

		public SingleWFChannelControl()
		{
			this.Font = FontHelper.GetUnivers57Font(9, FontStyle.Regular);
		}


		private PointF GetTextPoint(string s, Rectangle rClient, Font f)
		{
			// Shrinks the rectangle by 5 pixels on every side before centring, e.g. a 30 pixel
			// high body becomes 20 high starting at y 5.
			int nInflate = -5;
			rClient.Inflate(nInflate, nInflate);
			
			PointF pt = new PointF(0.0f, 0.0f);
			
			// Get relevant graphics context
			Graphics g = Graphics.FromHwnd(base.Handle);

			SizeF size = g.MeasureString(s,f);
			g.Dispose();

			int nTop = rClient.Y;

			float y = nTop + (rClient.Height - size.Height)/2.0f;
			// The x position ignores rClient.X and is the shrunk height plus 25; with the example
			// above, a 14 pixel text height gives the point (45, 8).
			pt = new PointF((float)(rClient.Height + 25),y);

			return pt;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);

			Graphics g = e.Graphics;

			g.SmoothingMode = SmoothingMode.AntiAlias;

			// paint headline
			Rectangle rcHead = new Rectangle(0,0, Height - 1, Height - 1);

			Color clHead;

			// Size is set during every paint, so toggling Fullsize takes effect at the next paint
			// after Invalidate.
			if(!m_bFullsize)
				this.Size = new Size(Height, Height);
			else
				this.Size = new Size(_origWidth, Height);


			// Four head colours, chosen by Enabled first and then by Selected.
			if(Enabled)
			{
				if(m_bSelected)
					clHead = _clHeadSelected;
				else
					clHead = _clHeadStandard;
			}
			else
			{
				if(m_bSelected)
					clHead = _clHeadSelectedDisabled;
				else
					clHead = _clHeadStandardDisabled;			
			}


			Draw.SpecialFillRoundedRect(g, clHead, rcHead, _szCorner, RoundedCorner.Left);
			Draw.SpecialRoundedRect(g, LMSColor.White, rcHead, _szCorner, RoundedCorner.Left);

			// paint body
			if(m_bFullsize)
			{
				// The body begins one pixel right of the head and spans the remaining width,
				// leaving a 1 pixel margin for the outline.
				Rectangle rcBody = new Rectangle(rcHead.Width +1, 0, Width - rcHead.Width - 2, Height - 1);

				Draw.SpecialFillRoundedRect(g, LMSColor.GrayWhite, rcBody, new Size(20,20), RoundedCorner.Right);

				Draw.SpecialRoundedRect(g, LMSColor.BlackBlue, rcBody, new Size(20,20), RoundedCorner.Right);

				g.TextRenderingHint = ResourceObjects.Instance.TextRenderingHint;
				g.TextContrast = ResourceObjects.Instance.TextContrast;
				if(Enabled)
					g.DrawString(m_sLText, this.Font, new SolidBrush(_clTextColorStandard), GetTextPoint(m_sLText, rcBody, this.Font));
				else
					g.DrawString(m_sLText, this.Font, new SolidBrush(_clTextColorDisabled), GetTextPoint(m_sLText, rcBody, this.Font));
			}

			// paint image
			if(_imgStandard != null)
			{
				Rectangle rcImage = GetImageRect(rcHead);
				if(Enabled)
				{
					g.DrawImage(_imgStandard, rcImage); 
				}
				else
				{
					// The head colour is passed as background so the greyed image blends into the
					// head.
					ControlPaint.DrawImageDisabled(g, _imgStandard,rcImage.X , rcImage.Y, clHead);
				}
			}

		}

		private Rectangle GetImageRect(Rectangle rcHead)
		{
			// Stays an empty rectangle when there is no image.
			Rectangle rcImage = new Rectangle();

			if(_imgStandard != null)
			{
				// Centres the image in the head, e.g. a 30 pixel head and a 16 pixel image give x
				// = 7.
				int x = (rcHead.Width - _imgStandard.Width)/2;
				int y = (rcHead.Height - _imgStandard.Height)/2;
				rcImage = new Rectangle(x, y, _imgStandard.Width, _imgStandard.Height);
			}

			return rcImage;
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			// Only the right button is handled; the menu opens at the click point in this
			// control's coordinates.
			if(e.Button == MouseButtons.Right)
				if(this.m_LMSContextMenu != null)
					this.m_LMSContextMenu.Show(this, new Point(e.X, e.Y));
		}

	}
}
