/*
 * A non-collapsible panel used as a placeholder. The constructor fills the inherited layout fields
 * with fixed values: a 20-pixel caption, a 20-pixel radius, all corners rounded, expanded state
 * and a fixed font. OnPaint clears the client area to the transparent colour, fills the body shape
 * chosen by panel style, state and corner type, then draws the "PlaceHolder" bitmap at the right
 * of the caption and the text at its left. IsDockable and ExtendedHeight only store their values.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using VelmeTro.GUI;
using VelmeTro.General;

namespace VelmeTro.SubControls
{
	/// <summary>
	/// Description of PanelPlaceHolder.
	/// </summary>
	[ToolboxItem(false)]
	public class PanelPlaceHolder : LMSControlPanel
	{
		
		private bool m_bIsDockable;
		
		/// <summary>
		/// initializes layout and resolution of the openpanel
		/// </summary>
		public PanelPlaceHolder(long ID)
		{
			this.m_nID = ID;
 			// The body shape depends on the control's size, so the whole control is repainted on
 			// every resize.
 			this.ResizeRedraw = true;
			// User painting with double buffering lets OnPaint draw every pixel without flicker.
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer,true);
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			this.BackColor = LMSColor.B04;

			
			m_TransparentColor = Color.Transparent;
			
			m_CaptionHeight = 20;
			// The collapsed height is the caption plus 4 pixels, i.e. 24.
			m_SmallHeight = m_CaptionHeight+4;
			m_nRadius = 20;
			
			m_Text = "";
			m_PanelState = ControlPanelState.Expanded;
			// Because the style is NonCollapsible, OnPaint takes the corner-type branch unless the
			// style is changed later.
			m_PanelStyle = ControlPanelStyle.NonCollapsible;
			m_CaptionRegion = new Region();
			m_ToggleRect = new Rectangle(0,0,0,0);
			m_bAnimation = true;
			m_nSteps = 3;

			this.CaptionLine = true;
			CornerType = RoundedCorner.All;
			m_bFloating = false;
			m_bIsFloating = false;
			Font = FontHelper.GetUnivers57Font(8,FontStyle.Regular);
			}
		
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e) 
		{

			LMSColor ralvonoColor = new LMSColor(Enabled);			
			
			Graphics g = e.Graphics;
			Rectangle r = ClientRectangle;

			// The caption region is rebuilt on every paint from the current width, and it is then
			// used to place the icon.
			GraphicsPath path =	Regions.PathOfSpecialRoundedRect(new Rectangle(r.X,r.Y,r.Width-1,m_CaptionHeight), new Size(m_nRadius,m_nRadius),RoundedCorner.Top);
			m_CaptionRegion = new Region(path);
		
			Brush TransparentBrush = new SolidBrush(m_TransparentColor );
			// The whole client area is filled with the transparent colour first, so pixels outside
			// the rounded body keep that colour.
			g.FillRectangle(TransparentBrush,r);
			Color BackBrushColor = BackColor;
			Color CaptionLineColor = LMSColor.L_07;
			Color TextColor = LMSColor.T_09;

			g.SmoothingMode = SmoothingMode.AntiAlias;

			//// Body
			int nCorrection = m_nRadius/2;
			if (m_PanelStyle == ControlPanelStyle.Collapsible)
			{
				if (m_PanelState == ControlPanelState.Expanded)
				{
					Drawing.Draw.FillRoundedRectangle(g,BackBrushColor,new Rectangle(r.X,r.Y,r.Width-1,r.Height-1),new Size(m_nRadius,m_nRadius));
				}
				else
				{
					// When collapsed, the caption is drawn with rounded top corners. Below it, a
					// body with 4-pixel bottom corners starts 3 pixels above the caption's bottom
					// edge so the two shapes overlap.
					Drawing.Draw.SpecialFillRoundedRect(g,BackBrushColor,new Rectangle(r.X,r.Y,r.Width-1,m_CaptionHeight),new Size(m_nRadius,m_nRadius),RoundedCorner.Top);
					Drawing.Draw.SpecialFillRoundedRect(g,BackBrushColor,new Rectangle(r.X,m_CaptionHeight-3,r.Width-1,r.Height-m_CaptionHeight+2),new Size(4,4),RoundedCorner.Bottom);				
				
				}
			}


			if (m_PanelStyle == ControlPanelStyle.NonCollapsible)
			{
				if (this.CornerType == RoundedCorner.All)
				{
					Drawing.Draw.FillRoundedRectangle(g,BackBrushColor,new Rectangle(r.X,r.Y,r.Width-1,r.Height-1),new Size(m_nRadius,m_nRadius));
				}
				else
				{
					// With no rounded corners the body is a plain rectangle, one pixel smaller in
					// each direction like the rounded variants.
					if (this.CornerType == RoundedCorner.None)
					{
						Brush br = new SolidBrush(BackBrushColor);
						g.FillRectangle(br,new Rectangle(r.X,r.Y,r.Width-1,r.Height-1));
						br.Dispose();
					}
					else
						Drawing.Draw.SpecialFillRoundedRect(g,BackBrushColor,new Rectangle(r.X,r.Y,r.Width-1,r.Height-1),new Size(m_nRadius,m_nRadius),CornerType);
				}
			}


			// Icon
			Image icon = ResourceObjects.Instance.GetBitmap("PlaceHolder");
			RectangleF iconRect = m_CaptionRegion.GetBounds(g);
			// The icon sits 7 pixels in from the right edge of the caption bounds and 5 pixels
			// below their top.
			g.DrawImage(icon,iconRect.Right - icon.Width -7,iconRect.Y + 5);


			// Text
			Rectangle TextRect = new Rectangle(r.X+nCorrection,r.Y,r.Width-m_nRadius, m_CaptionHeight);
			
			Brush TextBrush = new SolidBrush(TextColor);
			StringFormat sf = new StringFormat();
			sf.LineAlignment = StringAlignment.Center;
			sf.Alignment = StringAlignment.Near;
			g.TextRenderingHint = ResourceObjects.Instance.TextRenderingHint; 
			// The text is centred vertically in the caption and aligned to its left.
			g.DrawString(Text,Font,TextBrush,TextRect,sf);
		}


		//Properties
		public bool IsDockable
		{
			get {return m_bIsDockable;}
			set {
				m_bIsDockable = value;
				}
		}

		public override int ExtendedHeight
		{
			get {return m_ExtendedHeight;}
			set {m_ExtendedHeight = value;}
		}


	}
}
