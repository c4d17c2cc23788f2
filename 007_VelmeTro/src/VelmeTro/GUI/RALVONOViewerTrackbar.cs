/*
 * Replaces the base trackbar's look with a white range bar and three four-sided markers: dark ones
 * fixed at the range's start and end, and a coral-red one at the current position. Each tracker
 * paint stores the position marker's outline in m_pathTracker. The mouse handlers hit-test that
 * outline to show a hand cursor and to note when the marker is grabbed. Resizing recomputes the
 * range rectangle and, when Sizable is false, pins the cross dimension to 31 pixels.
 */
#region using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using VelmeTro.Drawing;

#endregion using directives

namespace VelmeTro.GUI
{
	[ToolboxItem(true)]
	public class RALVONOViewerTrackbar : RALVONOTrackBar
	{
		#region Declarations

		protected Brush m_brushWhite;
		/// <summary>
		/// When false, OnCreateControl and OnResize force the height (horizontal) or width
		/// (vertical) to 31.
		/// </summary>
		public bool m_Sizable;
		/// <summary>
		/// Holds the outline of the position marker from the last DrawHTracker or DrawVTracker
		/// call, so hit-tests run against an empty path until the first paint.
		/// </summary>
		private GraphicsPath m_pathTracker;
		/// <summary>
		/// Set by a left press inside the marker and cleared by any button release; here it only
		/// changes the cursor.
		/// </summary>
		private bool m_bTrackerCaptured;

		#endregion Declarations


		#region Construction

		public RALVONOViewerTrackbar()
		{
			m_pathTracker = new GraphicsPath();
			// Marker is 20 long across the bar and 7 wide along it; the vertical drawing swaps the
			// two.
			m_HeightTracker	= 20;
			m_WidthTracker	= 7;
			// Thickness of the range bar, which OnResize uses when it builds m_RectRange.
			m_HeightControlMax = 2;
			m_Sizable=true;
		}
		#endregion Construction


		#region Mouse Events

		
		protected override  void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if(e.Button==MouseButtons.Left)
			{
				if(m_pathTracker.IsVisible(new Point(e.X,e.Y)))
				{
					m_bTrackerCaptured=true;
					Cursor=Cursors.Hand;
				}
				else
					Cursor=Cursors.Default;
			}
		}

		protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseMove(e);
			// The cursor resets on every move, then becomes a hand while a captured marker is
			// dragged with the left button, or while the pointer hovers over the marker with the
			// left button up.
			this.Cursor=Cursors.Default;
			if(e.Button==MouseButtons.Left)
			{
				if(m_bTrackerCaptured)
				{
					Cursor=Cursors.Hand;
				}
			}
			else
			{
				if(m_pathTracker.IsVisible(new Point(e.X,e.Y)))
				{
					Cursor=Cursors.Hand;
				}
			}
		}

		protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseUp (e);
			// Any button release ends the capture, not just the left one.
			m_bTrackerCaptured=false;
		}

		#endregion Mouse Events

		#region Painting
		protected override void OnPaint(PaintEventArgs e)
		{		
			base.OnPaint (e);
		}
		protected override void DrawCenterMark(System.Drawing.Graphics g, System.Drawing.Color color)
		{
		}
		
		protected override void DrawFiller(System.Drawing.Graphics g, int pos)
		{
		}
		protected override void DrawHorizontal(System.Drawing.Graphics g)
		{
			base.DrawHorizontal (g);
		}
		protected override void DrawVertical(System.Drawing.Graphics g)
		{
			base.DrawVertical (g);
		}
		protected override void DrawMinMaxMarks(System.Drawing.Graphics g, System.Drawing.Brush brush)
		{
		}
		protected override void DrawHTracker(System.Drawing.Graphics g, int pos)
		{

			// Centres the marker on pos, e.g. pos 50 with width 7 gives left 50-3 = 47; all three
			// markers start 9 pixels above the range top.
			int left=pos-m_WidthTracker/2;
			m_RectTracker=new Rectangle(left,m_RectRange.Top-9,m_WidthTracker,m_HeightTracker);
			Rectangle rectMin=new Rectangle(m_RectRange.Left-m_WidthTracker/2,m_RectRange.Top-9,m_WidthTracker,m_HeightTracker);
			Rectangle rectMax=new Rectangle(m_RectRange.Right-m_WidthTracker/2-1,m_RectRange.Top-9,m_WidthTracker,m_HeightTracker);

			// For top-left (l,t) these points are (l,t), (l+7,t+4), (l+7,t+18) and (l,t+14); A is
			// repeated to close the outline.
			Point ptA=new Point(rectMax.Left,rectMax.Top);
			Point ptB=new Point(rectMax.Right,rectMax.Top+4);
			Point ptC=new Point(rectMax.Right,rectMax.Top+m_HeightTracker-2);
			Point ptD=new Point(rectMax.Left,rectMax.Bottom-6);

			// A 3x2 white notch on the bar at the end marker's left edge, drawn last so it sits on
			// top.
			Rectangle rectMaxMark=new Rectangle(rectMax.Left,m_RectRange.Top,3,2);

			Point[] ptsMax={ptA,ptB,ptC,ptD,ptA};
		
			GraphicsPath pathMax=new GraphicsPath();
			pathMax.AddPolygon(ptsMax);
			g.SmoothingMode=SmoothingMode.AntiAlias;
			// The shadow is rendered before the fill and white outline, so the marker paints over
			// it.
			Shadow shadowMax=new Shadow(pathMax, Shadow.ShadowStyle.BottomRight);
			shadowMax.Enabled=this.Enabled;
			shadowMax.Render(g);
			g.SmoothingMode=SmoothingMode.AntiAlias;
			g.FillPolygon(new SolidBrush(cBlackBlue),ptsMax);
			g.DrawPolygon(penWhite,ptsMax);


			ptA=new Point(rectMin.Left,rectMin.Top);
			ptB=new Point(rectMin.Right,rectMin.Top+4);
			ptC=new Point(rectMin.Right,rectMin.Top+m_HeightTracker-2);
			ptD=new Point(rectMin.Left,rectMin.Bottom-6);

			Point[] ptsMin={ptA,ptB,ptC,ptD,ptA};
			GraphicsPath pathMin=new GraphicsPath();
			pathMin.AddPolygon(ptsMin);
			g.SmoothingMode=SmoothingMode.AntiAlias;
			Shadow shadowMin=new Shadow(pathMin, Shadow.ShadowStyle.BottomRight);
			shadowMin.Enabled=this.Enabled;
			shadowMin.Render(g);
			g.SmoothingMode=SmoothingMode.AntiAlias;
			g.FillPolygon(new SolidBrush(cBlackBlue),ptsMin);
			g.DrawPolygon(penWhite,ptsMin);

			ptA=new Point(m_RectTracker.Left,m_RectTracker.Top);
			ptB=new Point(m_RectTracker.Right,m_RectTracker.Top+4);
			ptC=new Point(m_RectTracker.Right,m_RectTracker.Top+m_HeightTracker-2);
			ptD=new Point(m_RectTracker.Left,m_RectTracker.Bottom-6);

			Rectangle rectMarkInd=new Rectangle(m_RectTracker.Left,m_RectRange.Top,3,2);

			Point[] pts={ptA,ptB,ptC,ptD,ptA};
			
			// Reset before adding, so the path holds only the current outline that the mouse
			// handlers test.
			m_pathTracker.Reset();
			m_pathTracker.AddPolygon(pts);
			g.SmoothingMode=SmoothingMode.AntiAlias;
			Shadow shadow=new Shadow(m_pathTracker, Shadow.ShadowStyle.BottomRight);
			shadow.Enabled=this.Enabled;
			shadow.Render(g);
			g.SmoothingMode=SmoothingMode.AntiAlias;
			g.FillPolygon(new SolidBrush(cCoralRed),pts);
			g.DrawPolygon(penWhite,pts);

			// Hover and press each repaint the marker with brushRedBrown and redraw the white
			// outline over the coral fill.
			if(m_bMouseOver==true)
			{
				g.FillPolygon(brushRedBrown,pts);
				g.DrawPolygon(penWhite,pts);
			}

			if(m_bMouseDown==true)
			{
				g.FillPolygon(this.brushRedBrown,pts);
				g.DrawPolygon(this.penWhite,pts);
			}		
			g.SmoothingMode=SmoothingMode.None;
			// The position notch is skipped when pos is at or before the range's left edge; the
			// end notch is always drawn.
			if(pos>m_RectRange.Left)
				g.FillRectangle(new SolidBrush(cWhite),rectMarkInd);
			g.FillRectangle(new SolidBrush(cWhite),rectMaxMark);
		}
		
		protected override void DrawVTracker(System.Drawing.Graphics g, int pos)
		{
			// Same layout turned on its side: rectangles are 20 wide and 7 tall, and they start 9
			// pixels left of the range.
			int top=pos-m_WidthTracker/2;
			m_RectTracker=new Rectangle(m_RectRange.Left-9,top,m_HeightTracker,m_WidthTracker);
			Rectangle rectMin=new Rectangle(m_RectRange.Left-9,m_RectRange.Top-m_WidthTracker/2+1,m_HeightTracker,m_WidthTracker);
			Rectangle rectMax=new Rectangle(m_RectRange.Left-9,m_RectRange.Bottom-m_WidthTracker/2,m_HeightTracker,m_WidthTracker);

			// For top-left (l,t) the points are (l+4,t), (l+18,t), (l+14,t+7) and (l,t+7).
			Point ptA=new Point(rectMax.Left+4,rectMax.Top);
			Point ptB=new Point(rectMax.Left+m_HeightTracker-2,rectMax.Top);
			Point ptC=new Point(rectMax.Right-6,rectMax.Top+m_WidthTracker);
			Point ptD=new Point(rectMax.Left,rectMax.Bottom);

			Rectangle rectMaxMark=new Rectangle(m_RectRange.Left,rectMax.Top,2,3);

			Point[] ptsMax={ptA,ptB,ptC,ptD,ptA};
		
			GraphicsPath pathMax=new GraphicsPath();
			pathMax.AddPolygon(ptsMax);
			g.SmoothingMode=SmoothingMode.AntiAlias;
			Shadow shadowMax=new Shadow(pathMax, Shadow.ShadowStyle.BottomRight);
			shadowMax.Enabled=this.Enabled;
			shadowMax.Render(g);
			g.SmoothingMode=SmoothingMode.AntiAlias;
			// Unlike the horizontal version, the end markers here are filled with brushDark.
			g.FillPolygon(brushDark,ptsMax);
			g.DrawPolygon(penWhite,ptsMax);

			ptA=new Point(rectMin.Left+4,rectMin.Top);
			ptB=new Point(rectMin.Left+m_HeightTracker-2,rectMin.Top);
			ptC=new Point(rectMin.Right-6,rectMin.Top+m_WidthTracker);
			ptD=new Point(rectMin.Left,rectMin.Bottom);

			Point[] ptsMin={ptA,ptB,ptC,ptD,ptA};
			GraphicsPath pathMin=new GraphicsPath();
			pathMin.AddPolygon(ptsMin);
			g.SmoothingMode=SmoothingMode.AntiAlias;
			Shadow shadowMin=new Shadow(pathMin, Shadow.ShadowStyle.BottomRight);
			shadowMin.Enabled=this.Enabled;
			shadowMin.Render(g);
			g.SmoothingMode=SmoothingMode.AntiAlias;
			g.FillPolygon(brushDark,ptsMin);
			g.DrawPolygon(penWhite,ptsMin);
			
			ptA=new Point(m_RectTracker.Left+4,m_RectTracker.Top);
			ptB=new Point(m_RectTracker.Left+m_HeightTracker-2,m_RectTracker.Top);
			ptC=new Point(m_RectTracker.Right-6,m_RectTracker.Top+m_WidthTracker);
			ptD=new Point(m_RectTracker.Left,m_RectTracker.Bottom);

			Rectangle rectMark=new Rectangle(m_RectRange.Left,m_RectTracker.Top,2,3);

			Point[] pts={ptA,ptB,ptC,ptD,ptA};
			
			m_pathTracker.Reset();
			m_pathTracker.AddPolygon(pts);
			g.SmoothingMode=SmoothingMode.AntiAlias;
			Shadow shadow=new Shadow(m_pathTracker, Shadow.ShadowStyle.BottomRight);
			shadow.Enabled=this.Enabled;
			shadow.Render(g);
			g.SmoothingMode=SmoothingMode.AntiAlias;
			g.FillPolygon(new SolidBrush(cCoralRed),pts);
			g.DrawPolygon(penWhite,pts);

			if(m_bMouseOver==true)
			{
				g.FillPolygon(brushRedBrown,pts);
				g.DrawPolygon(penWhite,pts);
			}

			if(m_bMouseDown==true)
			{
				g.FillPolygon(this.brushRedBrown,pts);
				g.DrawPolygon(this.penWhite,pts);
			}		
			g.SmoothingMode=SmoothingMode.None;

			if(pos>m_RectRange.Left)
				g.FillRectangle(new SolidBrush(cWhite),rectMark);
			g.FillRectangle(new SolidBrush(cWhite),rectMaxMark);	
		}
		protected override void DrawVerticalTicks(System.Drawing.Graphics g, System.Drawing.Pen pen)
		{
		}
		protected override void DrawHorizontalTicks(System.Drawing.Graphics g, System.Drawing.Pen pen)
		{
		}
		protected override void DrawRangeRect(System.Drawing.Graphics g, System.Drawing.Brush brush, System.Drawing.Pen pen)
		{
			// The bar is filled solid white over the whole m_RectRange; a new brush is stored in
			// m_brushWhite on every call.
			m_brushWhite=new SolidBrush(cWhite);
			g.FillRectangle(m_brushWhite,m_RectRange);
		}
		protected override void DrawFocusRect(System.Drawing.Graphics g, System.Drawing.Color color)
		{
		}
		#endregion Painting

		#region Event Implementation			
		protected override void OnCreateControl()
		{
			base.OnCreateControl ();
			// Applies the 31-pixel pin once the handle exists, choosing height or width by
			// orientation.
			if(this.Orientation==Orientation.Horizontal)
			{
				if(this.Size.Height!=31&&!m_Sizable)
					this.Size=new Size(this.Size.Width,31);				
			}
			else
			{
				if(this.Size.Width!=31&&!m_Sizable)
					this.Size=new Size(31,this.Size.Height);				
			}
				
		}
		protected override void OnResize(EventArgs e)
		{
			// This runs only when IsSizeable is false. base.OnResize is not called, so m_RectRange
			// is updated only here.
			if(!IsSizeable)
			{
				if(this.Orientation==Orientation.Horizontal)
				{
					if(this.Size.Height!=31&&!m_Sizable)
						this.Size=new Size(this.Size.Width,31);
					// Example with a 200x31 client: x 3, y (31-2)/2f = 14.5, cast to 14, minus 1
					// is 13; width 193, height 2. Inflate(-3,0) then gives x 6 and width 187.
					m_RectRange=new Rectangle(
						m_WidthTracker/2,
						(int)((this.Height-m_HeightControlMax)/2f)-1,
						this.ClientRectangle.Width-m_WidthTracker,
						m_HeightControlMax);
					m_RectRange.Inflate(-m_WidthTracker/2,0);
				}
				else
				{
					if(this.Size.Width!=31&&!m_Sizable)
						this.Size=new Size(31,this.Size.Height);
					// The bar starts at half the control's width. It runs from 3 down to Height-7
					// tall, then Inflate(0,-3) trims 3 more from each end.
					m_RectRange= new Rectangle(
						this.ClientRectangle.Left+this.Width/2,
						this.ClientRectangle.Top+m_WidthTracker/2,
						m_HeightControlMax,
						this.ClientRectangle.Height-m_WidthTracker);
					m_RectRange.Inflate(0,-m_WidthTracker/2);
				}
			}
		}
		#endregion Event Implementation

		#region Properties
		/// <summary>
		/// Setting this has no immediate effect; it is read on the next handle creation or resize.
		/// </summary>
		[Browsable(true)]
		public bool Sizable
		{
			set
			{
				m_Sizable=value;
			}
			get
			{
				return m_Sizable;
			}
		}
		#endregion Properties
	}
}
