/*
 * Draws a dark, irregularly outlined window that hosts an image viewer control, with a slanted
 * caption strip that can show a Live label and an image description. Each resize and each change
 * of ConnectionPoint's X rebuilds the window Region, the caption region and the layout rectangles,
 * and moves the inner panelViewer onto the viewer rectangle; OnPaint then fills those shapes.
 * OnPaint reads the caption region, so it relies on CreateWindowRegion having run first. Setters
 * that change the look call Invalidate and Update to repaint at once.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Data;
using System.ComponentModel.Design;
using System.Windows.Forms;
using VelmeTro.Drawing;
using VelmeTro.General;

namespace VelmeTro.GUI
{
	/// <summary>
	/// Summary description for RALVONOImageWindowPanel.
	/// </summary>	
	public class RALVONOImageWindowPanel : RALVONOPanel
	{
		#region members
		/// <summary>
		/// Layout rectangles in client coordinates, recomputed by CreateWindowRegion from the
		/// current size and connection point.
		/// </summary>
		protected Rectangle ToolBarRect;
		protected Rectangle ResizeRect;
		protected Rectangle ToolBarRectRight;
		protected Rectangle ToolBarRectLeft;
		protected Rectangle ToolBarRectBottom;
		protected Rectangle ViewerControlRect;
		protected Rectangle RoiButtonRect;
		/// <summary>
		/// Inner panel that hosts the viewer; the size and location given in the constructor are
		/// replaced on the first resize.
		/// </summary>
		protected LMSBufferedPanel panelViewer;
		protected Control ViewerControl;

		private bool DragState = false;
		private bool ResizeState = false;
		private Point mouseOffset = new Point(0,0);
	
		protected bool m_bLiveModeOn = false;
		protected bool m_bShowImageDescriptionText = false;
	
		/// <summary>
		/// Arc sizes for the outline corners: the left corners use the small radius, the right
		/// corners the larger one.
		/// </summary>
		private int				m_nLeftRadius = 4;
		private int				m_nRightRadius = 18;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		protected System.ComponentModel.Container components = null;
		/// <summary>
		/// Shape of the caption strip; null until CreateWindowRegion runs.
		/// </summary>
		protected Region				m_CaptionRegion;
		protected string				m_szImageDescription;

		/// <summary>
		/// Only X is used; it places the slanted step in the outline and is kept at 150 or more by
		/// the setter.
		/// </summary>
		private Point			m_ConnectionPoint;
	
		#endregion members

		#region constructor;control overwritings
		public RALVONOImageWindowPanel()
		{			
			BackColor = LMSColor.BlackBlue;
			
			panelViewer = new LMSBufferedPanel();
			panelViewer.Anchor		= AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			panelViewer.BackColor	= Color.Black;
			panelViewer.Location	= new Point(7, 28);
			panelViewer.Name		= "panelViewer";
			panelViewer.Size		= new Size(566, 547);
			panelViewer.TabIndex	= 1;
			panelViewer.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.panelViewer_ControlAdded);

			Controls.Add(panelViewer);

			// Starting at 150 matches the minimum that the ConnectionPoint setter enforces.
			m_ConnectionPoint = new Point(150, 0);
		}

		#endregion constructor;control overwritings

		#region EventHandler

		private void panelViewer_ControlAdded(object sender, ControlEventArgs e)
		{
		}
		#endregion EventHandler

		#region Developer Interface
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			
			LMSColor ralvonoColor		= new LMSColor(Enabled);
			Brush GrayWhiteBrush	= new SolidBrush(ralvonoColor.GetGrayWhite());
			Brush BlackBlueBrush	= new SolidBrush(ralvonoColor.GetBlackBlue());
			Brush BlackBrush		= new SolidBrush(Color.Black);

			// The gradient spans the caption bounds horizontally, from coral red at the left edge
			// to the window colour at the right.
			LinearGradientBrush RedFadeBrush = new LinearGradientBrush(m_CaptionRegion.GetBounds(g), 
																	   ralvonoColor.GetCoralRed(), // Start Color
																	   ralvonoColor.GetBlackBlue(),// End Color
																	   LinearGradientMode.Horizontal);

			g.SmoothingMode				= System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			
			// Fills the whole custom outline first; Region is the shape set by CreateWindowRegion.
			g.FillRegion(BlackBlueBrush, Region);
			
			// Display live mode string..
			if(LiveModeOn)
			{
				Font LiveFont				= FontHelper.GetUniversB67Font(10, FontStyle.Italic);
				string LiveText				= ResourceObjects.Instance.GetString("Live");
				SizeF textSize				= g.MeasureString(LiveText, LiveFont);

				g.FillRegion(RedFadeBrush, m_CaptionRegion);

				RectangleF r				= m_CaptionRegion.GetBounds(g);
				// The label box starts 20 px into the caption and is 20 px wider than the measured
				// text, e.g. text 40 px wide gives a 60 px box from x + 20.
				r.Location					= new PointF(r.X + 20, r.Y);
				r.Size						= new SizeF(textSize.Width + 20, r.Height);
				g.TextRenderingHint			= ResourceObjects.Instance.TextRenderingHint;

				StringFormat caption		= new StringFormat();
				caption.LineAlignment		= StringAlignment.Center;
				caption.Alignment			= StringAlignment.Near;
				g.DrawString(LiveText, LiveFont, new SolidBrush(ralvonoColor.GetWhite()), r, caption);
			}

			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
			Rectangle sourceRect = ViewerControlRect;
			// Growing the viewer rectangle by one pixel per side leaves a 1 px frame around
			// panelViewer, which covers the inside; the frame is black while dragging or resizing
			// and gray-white otherwise.
			sourceRect.Inflate(1, 1);

			if(ResizeState || DragState)
			{
				g.FillRectangle(BlackBrush, sourceRect);	
			}
			else
			{
				g.FillRectangle(GrayWhiteBrush, sourceRect);
			}
			if(ShowImageDescriptionText)
			{
				PositionImageDescription(g);
			}
		}

		protected override void OnResize(EventArgs e)
		{
			// The region and layout are rebuilt before the base handler runs, so Resize listeners
			// already see the new layout.
			CreateWindowRegion();
			base.OnResize(e);
		}

		private void PositionImageDescription(Graphics g)
		{
			LMSColor ralvonoColor			= new LMSColor(Enabled);
			bool bMultiLineText			= false;
			int nLabelWidth				= 100;
			int nLabelBorder			= 1;
			
			RectangleF rc				= m_CaptionRegion.GetBounds(g);
			Rectangle clientRect		= new Rectangle((int)rc.X, (int)rc.Y, (int)rc.Width, (int)rc.Height);
			
			// subtract out width of version label
			Rectangle	labelRect		= new Rectangle(clientRect.X + nLabelWidth, clientRect.Y, clientRect.Width - nLabelWidth, clientRect.Height);
			// The description area skips the first 100 px of the caption and keeps a 1 px border
			// per side; e.g. caption bounds 300 px wide give a 200 px label with 198 px of room
			// for text.
			int			nAvailWidth		= labelRect.Width - (nLabelBorder * 2);
			int			nAvailHeight	= labelRect.Height;
			SolidBrush	textBrush		= new SolidBrush(ralvonoColor.GetWhite());
			StringFormat fmt			= new StringFormat();
			fmt.Alignment				= StringHelpers.ConvertContentAlignmentToHorizontalStringAlignment(ContentAlignment.MiddleRight);
			fmt.LineAlignment			= StringHelpers.ConvertContentAlignmentToVerticalStringAlignment(ContentAlignment.MiddleCenter);
			g.TextRenderingHint			= ResourceObjects.Instance.TextRenderingHint;
			Font textFont				= new Font(Font.Name, 8, FontStyle.Regular);

			SizeF sizeMeasure;
			string szText				= m_szImageDescription;
			if(bMultiLineText)		// strings wraps correctly in multiple lines on the system..
			{
				fmt.FormatFlags			= 0;
				sizeMeasure				= g.MeasureString(m_szImageDescription, Font, new Point(nLabelBorder, nLabelBorder), fmt);
			}
			else
			{
				fmt.FormatFlags			= StringFormatFlags.NoWrap;
				sizeMeasure				= g.MeasureString(m_szImageDescription, Font, new Point(nLabelBorder, nLabelBorder), fmt);
				// clip string to width of available label space
				if(sizeMeasure.Width > nAvailWidth)
				{
					// Truncates only the text drawn here; the stored description keeps its full
					// text.
					szText	= StringHelpers.TruncateString(m_szImageDescription, nAvailWidth, g, Font);
				}
			}
			// Drawn with the control's own Font, right-aligned and vertically centred inside
			// labelRect.
			g.DrawString(szText, Font, textBrush, labelRect, fmt);
		}
	
		private void CreateWindowRegion()
		{		
			// create the rectangle
			Rectangle bounds = ClientRectangle;
			// The outline sits 5 px inside the client area; e.g. a 600 x 600 client gives bounds
			// (5, 5, 590, 590) with Right and Bottom at 595.
			bounds.Inflate(-5, -5);

			// create the region/path
			int Connection = m_ConnectionPoint.X;
			System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
			// Left of the connection X the window runs from 20 px below the top to 40 px above the
			// bottom; right of it the window spans the full bounds, with a 20 px slant at the top
			// and a 30 px slant at the bottom joining the two parts. With X = 150 and the bounds
			// above, the top slant runs from (150, 25) to (170, 5) and the bottom one from (180,
			// 595) to (150, 555).
			path.AddLine(bounds.X + m_nLeftRadius/2, bounds.Y + 20, Connection, bounds.Y + 20);
			path.AddLine(Connection, bounds.Y + 20, Connection + 20, bounds.Y );
			path.AddLine(Connection + 20, bounds.Y, bounds.Right - 12, bounds.Y);
			path.AddArc(bounds.Right - m_nRightRadius - 1, bounds.Top, m_nRightRadius, m_nRightRadius, 270, 90);
			path.AddLine(bounds.Right, bounds.Top + m_nRightRadius/2, bounds.Right, bounds.Bottom - m_nRightRadius/2);
			path.AddArc(bounds.Right - m_nRightRadius - 1, bounds.Bottom - m_nRightRadius - 1, m_nRightRadius, m_nRightRadius, 0, 90);
			path.AddLine(bounds.Right - m_nRightRadius/2, bounds.Bottom, Connection + 30, bounds.Bottom);
			path.AddLine(Connection + 30, bounds.Bottom, Connection, bounds.Bottom - 40);
			path.AddLine(Connection, bounds.Bottom - 40, bounds.X + m_nLeftRadius/2, bounds.Bottom - 40);
			path.AddArc(bounds.X, bounds.Bottom - 40 - m_nLeftRadius - 1, m_nLeftRadius, m_nLeftRadius, 90, 90);
			path.AddLine(bounds.X, bounds.Bottom- m_nLeftRadius/2 - 40, bounds.X, bounds.Y + 20 + m_nLeftRadius/2);
			path.AddArc(bounds.X, bounds.Y + 20, m_nLeftRadius, m_nLeftRadius, 180, 90);
			path.CloseFigure();
			Region = new Region(path);
			path.Dispose();

			System.Drawing.Drawing2D.GraphicsPath pathCaption = new System.Drawing.Drawing2D.GraphicsPath();
			// The caption is a quadrilateral 16 px high just inside the top slant, reaching to 80
			// px from the right edge; in the example it runs from (155, 24) up to (171, 8) and
			// across to x = 515.
			pathCaption.AddLine(Connection + 5, bounds.Y + 19, Connection + 21, bounds.Y + 3);
			pathCaption.AddLine(Connection + 21, bounds.Y + 3, bounds.Right - 80, bounds.Y + 3);
			pathCaption.AddLine(bounds.Right - 80, bounds.Y + 3, bounds.Right - 80, bounds.Y + 19);
			pathCaption.AddLine(bounds.Right - 80, bounds.Y + 19, Connection + 5, bounds.Y + 19);
			m_CaptionRegion = new Region(pathCaption);
			pathCaption.Dispose();


			// With the 600 x 600 example: left toolbar (5, 68, 50, 483), viewer (58, 28, 465,
			// 523), right toolbar (524, 68, 74, 483) and bottom toolbar (250, 552, 273, 32).
			ToolBarRectLeft		= new Rectangle(bounds.X, bounds.Y + 23 + 40, 50, bounds.Height - 107);
			ViewerControlRect	= new Rectangle(ToolBarRectLeft.Right + 3, bounds.Y + 23 , bounds.Width - 125, bounds.Height - 67);

			int width = ClientRectangle.Right - ViewerControlRect.Right - 3;			
			ToolBarRectRight	= new Rectangle(ViewerControlRect.Right + 1, ViewerControlRect.Top + 40, width, ViewerControlRect.Height - 40);
			ToolBarRectBottom	= new Rectangle(Connection + 100, ViewerControlRect.Bottom + 1, ViewerControlRect.Right - Connection - 100, 32);

			
			// set the rectangle for the viewer window
			panelViewer.Size = ViewerControlRect.Size;
			panelViewer.Location = new Point(ViewerControlRect.X, ViewerControlRect.Y);
			panelViewer.Visible = true;

			// viewer is now resized in the viewerparent when receiving a resize change
		}

		#endregion Developer Interface

		#region properties interface
		public Control Viewer
		{
			get	{ return ViewerControl; }
			// Needs a non-null control: it is moved into panelViewer, offset right by
			// RoiButtonRect's width and sized to fill the rest of the panel.
			set
			{
				ViewerControl = value;
				ViewerControl.Parent		= panelViewer;
				ViewerControl.Location		= new Point(RoiButtonRect.Width, 0);
				ViewerControl.Size			= new Size(panelViewer.Width - RoiButtonRect.Width, panelViewer.Height);
			}
		}

		public bool LiveModeOn
		{
			get	{ return m_bLiveModeOn; }
			set
			{
				// Repaints synchronously only when the mode actually changes.
				if(m_bLiveModeOn != value)
				{
					m_bLiveModeOn = value;
					Invalidate();
					Update();
				}
			}
		}

		public Point ConnectionPoint
		{
			get	{ return m_ConnectionPoint; }
			set
			{
				// Only a change of X is acted on; a value with the same X is ignored, Y included.
				// X is raised to at least 150, e.g. 100 becomes 150, and the outline is rebuilt.
				if(value.X != m_ConnectionPoint.X)
				{
					m_ConnectionPoint = value;
					m_ConnectionPoint.X = Math.Max(m_ConnectionPoint.X, 150);
					CreateWindowRegion();
					Invalidate();
					Update();
				}
			}
		}

		public string ImageDescriptionText
		{
			get	{ return m_szImageDescription; }
			set
			{
				if(m_szImageDescription != value)
				{
					m_szImageDescription = value;					
					Invalidate();
					Update();
				}
			}
		}

		public bool ShowImageDescriptionText
		{
			get	{ return m_bShowImageDescriptionText; }
			set
			{
				if(m_bShowImageDescriptionText != value)
				{
					m_bShowImageDescriptionText = value;
					Invalidate();
					Update();
				}
			}
		}

		public int LeftRadius
		{
			get { return m_nLeftRadius; }
			// Repaints but does not rebuild the region, so a new radius shows in the outline only
			// after the next resize or ConnectionPoint change; RightRadius behaves the same way.
			set { m_nLeftRadius=value;  Invalidate(); Update(); }
		}

		public int RightRadius
		{
			get { return m_nRightRadius; }
			set { m_nRightRadius=value;  Invalidate(); Update(); }
		}

		[ 
			Browsable(false),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
			EditorBrowsable(EditorBrowsableState.Never)
		]
		public new ContextMenu ContextMenu
		{
			// Hides the base property, has no setter and always returns null, and is kept out of
			// the designer and the property browser.
			get { 
				return null;
			}
		}
		#endregion properties interface
	}
}
