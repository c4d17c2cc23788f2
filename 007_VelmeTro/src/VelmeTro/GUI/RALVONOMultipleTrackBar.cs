using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace VelmeTro.GUI
{
	#region Class RALVONOMultipleTrackBar     
	/// <summary>
	/// Enables the user to select a value within a specified range.    
	/// </summary>
	[ToolboxItem(true)]	
	[ToolboxBitmap(typeof(RALVONOMultipleTrackBar), "RALVONOMultipleTrackBar.bmp")]
	public class RALVONOMultipleTrackBar : RALVONOTrackBar
	{		
		#region Event Definitions
				
		/// <summary>
		/// Occurs when the left marker changes value.
		/// </summary>
		public event System.EventHandler EventValue1Changed;

		/// <summary>
		/// Occurs when the value of the track bar has changed.
		/// </summary>
		public event System.EventHandler EventValue2Changed;

		/// <summary>
		/// Occurs when the right marker  changes value.
		/// </summary>
		public event System.EventHandler EventValue3Changed;

		/// <summary>
		/// Occurs when the mouse is clicked within the range but outside the inner marks.
		/// </summary>
		public event System.EventHandler EventOuterRegionClicked;

		/// <summary>
		/// Occurs when the mouse is clicked within the range of inner marks 
		/// but without the range marks.
		/// </summary>
		public event System.EventHandler EventInnerRegionClicked;


		#endregion
	
		#region Protected Member Definitions

		/// <summary>
		/// Rectangle of left marker.
		/// </summary>
		protected Rectangle LeftMarkerRect;

		/// <summary>
		/// Rectangle of right marker.
		/// </summary>
		protected Rectangle RightMarkerRect;

		/// <summary>
		/// Rectangle between the left and right marker.
		/// </summary>
		public Rectangle LeftRightMarkerRect;

		/// <summary>
		/// Panel between the left and right marker.
		/// </summary>
		protected VelmeTro.Drawing.LMSBufferedPanel m_BetweenLeftRightMarkPanel = new VelmeTro.Drawing.LMSBufferedPanel();

		/// <summary>
		/// Is the left marker hit?
		/// </summary>
		protected bool m_bHitLeftMarker;
		
		/// <summary>
		/// Is the right marker hit?
		/// </summary>
		protected bool m_bHitRightMarker;

		/// <summary>
		/// Indicates whether and how the focus rectangle is shown.
		/// </summary>
		protected bool m_bShowFocus = true; 
		
		/// <summary>
		/// Use only the range marks without the inner tracker.
		/// </summary>
		protected bool m_bUseInRangeTracker;

		/// <summary>
		/// Hides the left marker.
		/// </summary>
		protected bool m_bHideLeftMarker;

		/// <summary>
		/// The left marker position is just automaticaly calculated.
		/// </summary>		
		protected bool m_bLeftMarkerAutopos;	

		/// <summary>
		/// The right marker position is just automaticaly calculated.
		/// </summary>		
		protected bool m_bRightMarkerAutopos;

		/// <summary>
		/// Hide the right marker.
		/// </summary>
		protected bool m_bHideRightMarker;

		/// <summary>
		/// Height of marker.
		/// </summary>
		protected int nHeight;
		
		/// <summary>
		/// Step size.
		/// </summary>
		protected double m_Value1Step;

		/// <summary>
		/// Step size.
		/// </summary>
		protected double m_Value3Step;

		/// <summary>
		/// Step size.
		/// </summary>
		protected double m_MinorStep;
		
		/// <summary>
		/// First position of marker in pixel.
		/// </summary>
		protected double m_PixelPos1;

		/// <summary>
		/// Second position of marker in pixel.
		/// </summary>
		protected double m_PixelPos2;

		/// <summary>
		/// Third position of marker in pixel.
		/// </summary>
		protected double m_PixelPos3;
		
		/// <summary>
		/// Left or first marker.
		/// </summary> 
		protected int m_Value1;

		/// <summary>
		/// Middle marker. Can move only between left and right marker.
		/// </summary>
		protected int m_Value2;

		/// <summary>
		/// Second or right marker.
		/// </summary>
		protected int m_Value3;
				
		/// <summary>
		/// Position of value 1.
		/// </summary>
		protected double m_dValue1; 

		/// <summary>
		/// Position of value 2.
		/// </summary>
		protected double m_dValue2;

		/// <summary>
		/// Position of value 3.
		/// </summary>
		protected double m_dValue3;

		/// <summary>
		/// Inner max value.
		/// </summary>
		protected int m_InnerMax1;
		
		/// <summary>
		/// Inner min value.
		/// </summary>
		protected int m_InnerMin1;
		
		/// <summary>
		/// Outer max value.
		/// </summary>
		protected int m_OuterMax1;
		
		/// <summary>
		/// Outer min value.
		/// </summary>
		protected int m_OuterMin1;
		
		/// <summary>
		/// Right or inner max value.
		/// </summary>
		protected int m_InnerMax2;
		
		/// <summary>
		/// Right or inner min value.
		/// </summary>
		protected int m_InnerMin2;
		
		/// <summary>
		/// Right or outer max value.
		/// </summary>
		protected int m_OuterMax2;
		
		/// <summary>
		/// Right outer min value.
		/// </summary>
		protected int m_OuterMin2;
		
		/// <summary>
		/// Saved mouse position.
		/// </summary>
		protected Point m_SavedPos;

		/// <summary>
		/// Range bitmap to display in the center of the track bar.
		/// </summary>
		protected Bitmap m_RangeBitmap;

		/// <summary>
		/// Backround bitmap drawn over the range of the track bar.
		/// </summary>
		protected Bitmap m_BackroundBitmap;

		#endregion // protected variables

		#region Background color two mode
		
		/// <summary>
		/// If set to true, it changes the background to non mono color.
		/// </summary>
		protected bool m_bBackgroundTwoColorMode = false;
        
		/// <summary>
		/// MaxColor rectangle for non mono color mode.
		/// </summary>
		protected Rectangle MaxColorRect = Rectangle.Empty;

		/// <summary>
		/// MinColor rectangle for non mono color mode.
		/// </summary>
		protected Rectangle MinColorRect = Rectangle.Empty;
		
		/// <summary>
		/// Contains the color of the max region if BackgroundTwoColorMode is true!
		/// </summary>
		protected Color m_cMaxColor = Color.White;

		/// <summary>
		/// Contains the color of the min region if BackgroundTwoColorMode is true)
		/// </summary>
		protected Color m_cMinColor = Color.Black;
		#endregion 

		#region Construction / Destruction
		/// <summary>
		/// Constructor.
		/// </summary>
		public	RALVONOMultipleTrackBar()
		{
			//sets some defaults...
			m_bShowTicks   = false;			
			this.Orientation = Orientation.Horizontal;
			LeftMarkerRect = Rectangle.Empty;
			RightMarkerRect= Rectangle.Empty;
			m_bHitLeftMarker = m_bHitRightMarker = false;
			nHeight = 12;
			// All three pixel positions start one tracker width in, which matches the margin
			// reserved by the step calculation.
			m_PixelPos1 = m_PixelPos2 = m_PixelPos3 = m_WidthTracker;
		}
		#endregion

		#region Overridable Event handling
		
		/// <summary>
		/// Raises the <see cref="InnerRegionClicked"/> event.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		protected void InnerRegionClicked(MouseEventArgs e)
		{
			if (EventInnerRegionClicked != null) 
			{
				EventInnerRegionClicked(this, e);
			}
		}
		
		/// <summary>
		/// Raises the <see cref="OuterRegionClicked"/> event.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		protected void OuterRegionClicked(MouseEventArgs e)
		{
			if (EventOuterRegionClicked != null) 
			{
				EventOuterRegionClicked(this, e);
			}
		}

		/// <summary>
		/// Raises the <see cref="Value1Changed"/> virtual function.
		/// </summary>	
		protected virtual void Value1Changed()
		{
			if (EventValue1Changed != null) 
			{
				EventValue1Changed(this, new EventArgs());
			}
		}

		/// <summary>
		/// Raises the <see cref="Value2Changed"/> virtual function.
		/// </summary>	
		protected virtual void Value2Changed()
		{
			if (EventValue2Changed != null) 
			{
				EventValue2Changed(this, new EventArgs());
			}
		}

		/// <summary>
		/// Raises the <see cref="Value3Changed"/> virtual function.
		/// </summary>	
		protected virtual void Value3Changed()
		{
			if (EventValue3Changed != null) 
			{
				EventValue3Changed(this, new EventArgs());
			}
		}

		#endregion

		#region Overrides
		/// <summary>
		/// Performs the resize action...
		/// </summary>
		/// <param name="e">EventArgs</param>
		protected  override void OnResize(EventArgs e)
		{
			//...just calc the stepsize.
			base.OnResize(e);
			// The order matters. Step sizes must exist before pixel positions are computed, and
			// the pixel positions must exist before the marker rectangles are laid out.
			CalcStepSizeForValue_1();
			CalcStepSizeForValue_3();
			SetValue1PixelPos(m_Value1);
			SetValue1PixelPos(m_Value3);
			SetValue2PixelPos(m_Value2);
			PositionRangeMarks();
		}

		/// <summary>
		/// Paints the control.
		/// </summary>
		/// <param name="e">PaintEventArgs</param>
		protected override void OnPaint(PaintEventArgs e)
		{
			try
			{
				VelmeTro.General.LMSColor RALVONODrawingColor = new VelmeTro.General.LMSColor(this.Enabled);
				Graphics g = e.Graphics;				
				Rectangle cr = this.ClientRectangle;
				cAgateGray	  = RALVONODrawingColor.GetAgateGray();					        				
				cWhite		  = RALVONODrawingColor.GetWhite();
				cBlackBlue	  = RALVONODrawingColor.GetBlackBlue();
				cDustyGray	  = RALVONODrawingColor.GetDustyGray();
				cCoralRed	  = VelmeTro.General.LMSColor.CoralRed;
				cRedBrown	  = VelmeTro.General.LMSColor.RedBrown;
							
				brush		= new SolidBrush(this.BackColor);
				brushDark   = new SolidBrush(cBlackBlue);
				penWhite	= new Pen(cWhite);
				penGrey		= new Pen(cAgateGray);
				penBlack	= new Pen(cBlackBlue);
				penGray		= new Pen(cDustyGray);
				penCoralRed = new Pen(cCoralRed);
				brushGray   = new SolidBrush(cDustyGray);		
				brushRedBrown = new SolidBrush(cRedBrown);

                // The layers are painted in order: back color, range, optional image, two-color
                // zones, border, focus, filler, tracker and marks. Later layers cover earlier
                // ones.
                g.FillRectangle(brush, this.ClientRectangle);
                g.FillRectangle(brushGray, this.m_RectRange);

                if (this.BackroundImage != null)
                {
                    g.DrawImage(this.BackroundImage, this.m_RectRange);
                }

                if (this.BackgroundTwoColorMode)
                {
                    g.FillRectangle(new SolidBrush(this.MaxColor), MaxColorRect);
                    g.FillRectangle(new SolidBrush(this.MinColor), MinColorRect);
                }

				// One is subtracted because DrawRectangle covers width + 1 pixels, which keeps the
				// border inside the range rectangle.
				g.DrawRectangle(penBlack, m_RectRange.X, m_RectRange.Y, m_RectRange.Width-1, m_RectRange.Height-1);
				
				//draw focus indicator
				if (this.Focused && m_bShowFocus) 
				{
					// One is subtracted for the same reason, so the focus outline stays within the
					// client area.
					Rectangle focusRct = new Rectangle(0,0,this.Width-1, this.Height-1);
					VelmeTro.Drawing.Draw.RoundedRectangle(g, cCoralRed, focusRct, new Size(3,3));
				}

				//draw the color filler...
				if (base.ColorFiller && !MinMaxTracker) 
				{
					if (m_bUseGradientFillColor) 
					{
						DrawFiller(g, (int)m_PixelPos2);
					}
					else 
					{
						DrawFiller(g, (int)m_PixelPos2);
					}
				}

				//draw the tracker...
				if (!MinMaxTracker)
				{
					if (this.Orientation == Orientation.Horizontal) 
					{						
						DrawHTracker(g, (int)(m_PixelPos2));
					} 
					else 
					{						
						DrawVTracker(g, (int)(m_PixelPos2));
					}
				}

				DrawRangeMarks(g);
			}
			catch
			{
			}
		}
		
		/// <summary>
		/// Draws the range marks.
		/// </summary>
		/// <param name="g">Graphics object for drawing.</param>
		private void DrawRangeMarks(Graphics g)
		{
			#region Range marks paint
			//draw left mark
			if (!m_bHideLeftMarker) 
			{
				Point	pt1;
				Point	pt2;
				Point	pt3;
				Point	pt4;
				if (this.Orientation == Orientation.Horizontal)	
				{								
					pt1 = new Point(LeftMarkerRect.Left,LeftMarkerRect.Bottom);				
					pt2 = new Point(LeftMarkerRect.Left,LeftMarkerRect.Bottom-LeftMarkerRect.Height/2);							
					pt3 = new Point(LeftMarkerRect.Left+m_WidthTracker/2,LeftMarkerRect.Top);											
					pt4 = new Point(LeftMarkerRect.Left+m_WidthTracker/2,LeftMarkerRect.Bottom);			
				}
				else
				{ 								
					pt1 = new Point(LeftMarkerRect.Right,LeftMarkerRect.Top);								
					pt2 = new Point(LeftMarkerRect.Right,LeftMarkerRect.Bottom);							
					pt3 = new Point(LeftMarkerRect.Left+m_WidthTracker/2,LeftMarkerRect.Bottom);											
					pt4 = new Point(LeftMarkerRect.Left,LeftMarkerRect.Top);							
				}
				Point[] rectTracker = new Point[]{pt1,pt2,pt3,pt4, pt1};
				GraphicsPath myPath = new GraphicsPath();
				myPath.AddPolygon(rectTracker);
				//draw shadow
				if (Value2 != Value1) 
				{
					VelmeTro.Drawing.Shadow	m_Shadow = new VelmeTro.Drawing.Shadow(myPath, VelmeTro.Drawing.Shadow.ShadowStyle.BottomRight);
					m_Shadow.Enabled = this.Enabled;
					m_Shadow.Render(g);
				}
				//draw button
				g.SmoothingMode = SmoothingMode.None;
				penWhite.Width = 1;
				g.FillPolygon(brushDark, rectTracker); 
				g.DrawPolygon(penWhite, rectTracker);  				
			}

			//draw right mark
			if (!m_bHideRightMarker) 
			{
				Point	pt1;
				Point	pt2;
				Point	pt3;
				Point	pt4;
				if (this.Orientation == Orientation.Horizontal) 
				{
					pt1 = new Point(RightMarkerRect.Left,RightMarkerRect.Bottom);
					pt2 = new Point(RightMarkerRect.Left,RightMarkerRect.Top);
					pt3 = new Point(RightMarkerRect.Right,RightMarkerRect.Bottom-RightMarkerRect.Height/2);
					pt4 = new Point(RightMarkerRect.Right,RightMarkerRect.Bottom);
					// The in-between rectangle is rebuilt during painting so the range fill always
					// matches the marker rectangles drawn in the same pass.
					LeftRightMarkerRect.Location = new Point(LeftMarkerRect.Right+1, m_RectRange.Top + 1);
					LeftRightMarkerRect.Size = new Size(RightMarkerRect.Left - LeftMarkerRect.Right-1, m_RectRange.Height-2);			
				} 
				else 
				{					
					pt1 = new Point(RightMarkerRect.Right,RightMarkerRect.Bottom);
					pt2 = new Point(RightMarkerRect.Right,RightMarkerRect.Top);
					pt3 = new Point(RightMarkerRect.Right-RightMarkerRect.Width/2,RightMarkerRect.Top);
					pt4 = new Point(RightMarkerRect.Left,RightMarkerRect.Bottom);					
					LeftRightMarkerRect.Location = new Point(m_RectRange.Left + 1, RightMarkerRect.Bottom+1);
					LeftRightMarkerRect.Size = new Size(m_RectRange.Width-2, LeftMarkerRect.Top - RightMarkerRect.Bottom-1);
				}
				Point[] rectTracker = new Point[]{pt1,pt2,pt3,pt4, pt1};
				GraphicsPath myPath = new GraphicsPath();
				myPath.AddPolygon(rectTracker);
				//draw shadow
				if (Value2 != Value3) 
				{
					VelmeTro.Drawing.Shadow	m_Shadow = new VelmeTro.Drawing.Shadow(myPath, VelmeTro.Drawing.Shadow.ShadowStyle.BottomRight);
					m_Shadow.Enabled = this.Enabled;
					m_Shadow.Render(g);
				}
				//draw button
				g.SmoothingMode = SmoothingMode.None;
				penWhite.Width = 1;
				g.FillPolygon(brushDark, rectTracker); 
				g.DrawPolygon(penWhite, rectTracker);  
			}
			#endregion			
			#region draw the range itself
			// With MinMaxTracker set, the middle tracker is not drawn, and the area between the
			// marks shows RangeImage or else FillColor.
			if (MinMaxTracker) 
			{
				if (null != m_RangeBitmap) 
				{
					g.DrawImage(m_RangeBitmap, this.LeftRightMarkerRect);					
				}
				else 
				{
					g.FillRectangle(new SolidBrush(FillColor), LeftRightMarkerRect);
				}				
			}
			#endregion
		}

		/// <summary>
		/// Calculate and set the rectangles of range marks.
		/// </summary>
		private void PositionRangeMarks()
		{
			if (this.Orientation == Orientation.Horizontal) 
			{
				// The left marker is half a tracker wide and ends at its pixel position. The right
				// marker starts at its pixel position. For example, pixels 50 and 150 with a
				// tracker width of 10 give a left marker spanning 45..50, a right marker spanning
				// 150..155, and a gap from 51 to 149.
				LeftMarkerRect = new Rectangle((int)m_PixelPos1 - m_WidthTracker/2, m_RectRange.Top + 2, m_WidthTracker/2, m_HeightTracker);
				RightMarkerRect = new Rectangle((int)m_PixelPos3,	m_RectRange.Top + 2, m_WidthTracker/2, m_HeightTracker);

				LeftRightMarkerRect = new Rectangle();
				LeftRightMarkerRect.Location = new Point(LeftMarkerRect.Right + 1, m_RectRange.Top + 1);
				LeftRightMarkerRect.Size = new Size(RightMarkerRect.Left - LeftMarkerRect.Right-1, m_RectRange.Height-2);
                // In two-color mode, the area from the right marker to the range end takes
                // MaxColor. The area from the range start to the left marker takes MinColor.
                MaxColorRect = new Rectangle(RightMarkerRect.X, m_RectRange.Top, m_RectRange.Right - RightMarkerRect.X, m_RectRange.Height);
                MinColorRect = new Rectangle(m_RectRange.Left   , m_RectRange.Top, LeftMarkerRect.Right            , m_RectRange.Height);
			}
			else 
			{
				// In vertical orientation the left marker hangs below its pixel and the right
				// marker sits above its pixel, because values grow upward.
				LeftMarkerRect = new Rectangle(m_RectRange.Left + 1, (int)m_PixelPos1,m_WidthTracker,m_HeightTracker/2);
				RightMarkerRect = new Rectangle(m_RectRange.Left + 1, (int)m_PixelPos3-m_HeightTracker/2,m_WidthTracker, m_HeightTracker/2);				
				LeftRightMarkerRect = new Rectangle();
				LeftRightMarkerRect.Location = new Point(m_RectRange.Left + 1, RightMarkerRect.Bottom+1);
				LeftRightMarkerRect.Size = new Size(m_RectRange.Width-2, LeftMarkerRect.Top - RightMarkerRect.Bottom-1);
                // The MaxColor area runs from the top of the range to the right marker, which
                // represents the high values in vertical orientation.
                MaxColorRect = new Rectangle(m_RectRange.Left,m_RectRange.Top, m_RectRange.Width, RightMarkerRect.Y);
                MinColorRect = new Rectangle(m_RectRange.Left,LeftMarkerRect.Top, m_RectRange.Width, m_RectRange.Bottom-LeftMarkerRect.Top);
			}
		}

		/// <summary>
		/// Draws the tracker in horizontal direction.
		/// </summary>
		/// <param name="g">Where to  draw it.</param>
		/// <param name="pos">Pixel position.</param>
		protected override void DrawHTracker(Graphics g, int pos) 
		{			
			#region draw tracker   
			// m_RectTracker is stored here during painting. The mouse handlers hit-test against
			// it, so it reflects the last painted position.
			m_TrackerPosition = pos - m_WidthTracker/2;
			m_RectTracker = new Rectangle(m_TrackerPosition, m_RectRange.Top + 2, m_WidthTracker, m_HeightTracker);
			Point	pt1 = new Point(m_RectTracker.Left,m_RectTracker.Bottom);
			Point	pt2 = new Point(m_RectTracker.Left,m_RectTracker.Bottom-m_RectTracker.Height/2);
			Point	pt3 = new Point(m_RectTracker.Left+m_RectTracker.Width/2,m_RectTracker.Top);
			Point	pt4 = new Point(m_RectTracker.Right,m_RectTracker.Bottom-m_RectTracker.Height/2);
			Point	pt5 = new Point(m_RectTracker.Right,m_RectTracker.Bottom);
			Point[] rectTracker = new Point[]{pt1,pt2,pt3,pt4,pt5, pt1};
			GraphicsPath myPath = new GraphicsPath();
			myPath.AddPolygon(rectTracker);
			//draw shadow
			VelmeTro.Drawing.Shadow	m_Shadow = new VelmeTro.Drawing.Shadow(myPath, VelmeTro.Drawing.Shadow.ShadowStyle.BottomRight);
			m_Shadow.Enabled = this.Enabled;
			m_Shadow.Render(g);
			//draw button
			pt2.X += 1;
			pt3.Y += 1;
			pt4.X -= 1;          
			g.SmoothingMode = SmoothingMode.None;
            penWhite.Width = 1;
			g.FillPolygon(brushDark, rectTracker); 
			g.DrawPolygon(penWhite, rectTracker);  
			if (m_bMouseOver) 
			{
				g.FillPolygon(brushRedBrown, rectTracker); 
				g.DrawPolygon(penWhite, rectTracker);  
			}
			g.DrawLine(penGrey, pt2, pt3);
			g.DrawLine(penGrey, pt4, pt3);
			if (m_bMouseDown)
			{
				g.FillPolygon(brushRedBrown, rectTracker); 
				g.DrawPolygon(penWhite, rectTracker);  
				pt1.Y -=1;
				pt5.Y -=1;
				g.DrawLine(penWhite, pt1, pt5);				
				g.DrawLine(penWhite, pt2, pt3);
				g.DrawLine(penWhite, pt4, pt3);
			}
			#endregion
		}
		
		/// <summary>
		/// Draws the tracker in vertical direction.
		/// </summary>
		/// <param name="g">Where to  draw it.</param>
		/// <param name="pos">Pixel position.</param>
		protected override void DrawVTracker(Graphics g, int pos) 
		{			
			#region draw tracker
			int posTmp = pos - m_WidthTracker/2;
			m_RectTracker = new Rectangle(m_RectRange.Left+1, posTmp, m_WidthTracker, m_HeightTracker);
			Point	pt1 = new Point(m_RectTracker.Right,m_RectTracker.Top);
			Point	pt2 =new Point(m_RectTracker.Right-m_RectTracker.Height/2,m_RectTracker.Top);
			Point	pt3 = new Point(m_RectTracker.Left,pos);
			Point	pt4 = new Point(m_RectTracker.Right-m_RectTracker.Height/2,m_RectTracker.Bottom);
			Point	pt5 = new Point(m_RectTracker.Right,m_RectTracker.Bottom);
			Point[] rectTracker = new Point[]{pt1,pt2,pt3,pt4,pt5, pt1};
			GraphicsPath myPath = new GraphicsPath();
			myPath.AddPolygon(rectTracker);
			//draw shadow
			VelmeTro.Drawing.Shadow	m_Shadow = new VelmeTro.Drawing.Shadow(myPath, VelmeTro.Drawing.Shadow.ShadowStyle.BottomRight);
			m_Shadow.Enabled = this.Enabled;
			m_Shadow.Render(g);
			//draw button
			g.SmoothingMode = SmoothingMode.None;
			// These shifts change only the inset highlight lines, not the polygon already copied
			// into the array.
			pt2.Y += 1;
			pt3.X += 1;
			pt4.Y -= 1;               
			g.FillPolygon(brushDark, rectTracker); 
			g.DrawPolygon(penWhite, rectTracker);  		
			if (m_bMouseOver) 
			{
				g.FillPolygon(brushRedBrown, rectTracker); 
				g.DrawPolygon(penWhite, rectTracker);  
			}
			g.DrawLine(penGrey, pt2, pt3);
			g.DrawLine(penGrey, pt4, pt3);
			if (m_bMouseDown) 
			{
				g.FillPolygon(brushRedBrown, rectTracker); 
				g.DrawPolygon(penWhite, rectTracker);  		
				pt1.X -=1;
				pt5.X -=1;
				g.DrawLine(penWhite, pt1, pt5);
				g.DrawLine(penWhite, pt2, pt3);
				g.DrawLine(penWhite, pt4, pt3);
			}
			#endregion
		}
		#endregion

		#region statics
		/// <summary>
		/// Recalculates the range marks when the orientation changes.
		/// </summary>
		protected override void OnOrientationChanged()
		{				
			base.OnOrientationChanged();
			PositionRangeMarks();
		}

		#region custom events
		/// <summary>
		/// Handles the OnMouseDown event.
		/// </summary>
		/// <param name="e">MouseEventArgs</param>
		protected override void OnMouseDown(MouseEventArgs e) 
		{		
			// The saved position is cleared on every press, including non-left buttons.
			m_SavedPos = new Point(0,0);
			//only on the left button
			if (e.Button != MouseButtons.Left)	return;
			//left marker
			Rectangle LeftRect = new Rectangle(LeftMarkerRect.Location, LeftMarkerRect.Size);
			// The hit area is enlarged by 2 pixels on each side, so a thin marker can still be
			// grabbed.
			LeftRect.Inflate(2,2);
			//right marker
			Rectangle RightRect = new Rectangle(RightMarkerRect.Location, RightMarkerRect.Size);
			RightRect.Inflate(2,2);
			// The left marker is tested first, so where the two marks overlap the left one wins.
			// Both markers honor their autopos flags in this test.
			if (LeftRect.Contains(new Point(e.X, e.Y)) && !m_bHideLeftMarker && !m_bLeftMarkerAutopos)
			{
				m_bHitLeftMarker = true;					
				// The grab offset from the marker center is kept so the marker does not jump to
				// the pointer when the drag starts.
				int pos = LeftMarkerRect.Left + LeftMarkerRect.Width/2;
				offset = e.X - pos;				
			} 
			else 
			{
				if (RightRect.Contains(new Point(e.X, e.Y)) && !m_bHideRightMarker && !m_bRightMarkerAutopos)
				{					
					m_bHitRightMarker = true;
					int pos = RightMarkerRect.Left + RightMarkerRect.Width/2;
					offset = e.X - pos;
				}
			}
			// A click away from the tracker and both marks jumps the middle value straight to the
			// pointer. Capture is released, so no drag follows that click.
			if (!m_RectTracker.Contains(new Point(e.X, e.Y)) && !m_bHitLeftMarker && !m_bHitRightMarker)
			{
				//if mouse not over Tracker OR marker - set inner marker to the mouse position				
				if (this.Orientation == Orientation.Horizontal) 
				{
					this.Cursor = Cursors.SizeWE;
					Value2 = (int)GetInnerRangeValue(e.X);
				} 
				else 
				{
					this.Cursor = Cursors.SizeNS;
					Value2 = (int)GetInnerRangeValue(e.Y);
				}
				this.Capture = false;
				this.Invalidate();
				this.Update();
			} 
			else 
			{
				if (!m_bHitLeftMarker && !m_bHitRightMarker) 
				{
					m_bMouseDown = true;
					if (this.Orientation == Orientation.Horizontal) 
					{
						this.Cursor = Cursors.SizeWE;
						int pos = m_RectTracker.Left+m_WidthTracker/2;
						offset = e.X - pos;
					} 
					else 
					{
						this.Cursor = Cursors.SizeNS;
						int pos = m_RectTracker.Top+m_WidthTracker/2;
						// In vertical orientation the offset sign is reversed compared to
						// horizontal.
						offset = pos - e.Y;
					}
				}

			}
		}

		/// <summary>
		/// Handles the OnMouseMove event.
		/// </summary>
		/// <param name="e">MouseEventArgs</param>
		protected override void OnMouseMove(MouseEventArgs e) 
		{	
			m_bMouseOver = false;
			bool InvalidateNeeded = false;
		    Rectangle ClientRect = this.m_RectTracker;
			//left marker
			Rectangle LeftRect = new Rectangle(LeftMarkerRect.Location, LeftMarkerRect.Size);
			LeftRect.Inflate(2,2);
			//right marker
			Rectangle RightRect = new Rectangle(RightMarkerRect.Location, RightMarkerRect.Size);
			RightRect.Inflate(2,2);
			// The cursor shape is updated only while no left button is held, so it does not
			// flicker during a drag.
			if (e.Button != MouseButtons.Left) 
			{
				//change cursor when overmarks
				if (LeftRect.Contains(new Point(e.X, e.Y)) && !m_bLeftMarkerAutopos)
				{
					if (this.Orientation == Orientation.Horizontal) 
					{
						this.Cursor = Cursors.SizeWE;
					} 
					else 
					{
						this.Cursor = Cursors.SizeNS;
					}
				}
				else 
				{
					if (RightRect.Contains(new Point(e.X, e.Y)) && !m_bRightMarkerAutopos)
					{					
						if (this.Orientation == Orientation.Horizontal) 
						{
							this.Cursor = Cursors.SizeWE;
						} 
						else 
						{
							this.Cursor = Cursors.SizeNS;
						}
					} 
					else 
					{
						this.Cursor = CursorUser;
					}
				}
			}
			//left marker
			if (e.Button == MouseButtons.Left) 
			{
				if (m_bHitLeftMarker && !m_bHideLeftMarker) 
				{
					//left	
					if (this.Orientation == Orientation.Horizontal) 
					{
						// The grab offset is dropped once the pointer passes the range edge, so
						// the marker can reach the exact end value.
						if (e.X <= m_RectRange.Left)
						{
							offset = 0;
						} 
						if (e.X <= m_RectRange.Left)
						{
							offset = 0;
						}
						// The value setter clamps the result, so the left marker cannot pass the
						// right one.
						Value1 = (int)GetOuterRangeValue_1(e.X + offset);
					} 
					else 
					{
						if (e.Y >= m_RectRange.Bottom)
						{
							offset = 0;
						}
						if (e.Y <= m_RectRange.Top)
						{
							offset = 0;
						}
						Value1 = (int)GetOuterRangeValue_1(e.Y + offset);	
					}				
				} 
				else 
				{					
					//right	
					if (m_bHitRightMarker && !m_bHideRightMarker) 
					{
						if (this.Orientation == Orientation.Horizontal) 
						{
							if (e.X >= m_RectRange.Right)
							{
								offset = 0;
							}
							if (e.X <= m_RectRange.Left)
							{
								offset = 0;
							}
							// Value3 clamps itself at Value1, so the right marker stops at the
							// left one.
							Value3 = (int)GetOuterRangeValue_3(e.X + offset);			
						} 
						else 
						{
							if (e.Y >= m_RectRange.Bottom)
							{
								offset = 0;
							}
							if (e.Y <= m_RectRange.Top)
							{
								offset = 0;
							}
							Value3 = (int)GetOuterRangeValue_3(e.Y + offset);		
						}						
					} 
					else 
					{										
						this.Cursor = this.CursorUser;	
					}
				}
			}
			//check mouse over on track bar
			if (!m_bMouseDown) 
			{
				if (m_RectTracker.Contains(new Point(e.X, e.Y))) 
				{
					m_bMouseOver = true;
					InvalidateNeeded = true;
				}
				else 
				{
					m_bMouseOver = false;
					InvalidateNeeded = true;
				}				
			}
			
			//check left / right button
			if (!this.Capture) 
			{
				InvalidateNeeded = true;
			}			
			// Moves without the left button only repaint and return. The scroll event is reserved
			// for drags.
			if (e.Button != MouseButtons.Left) 
			{
				if (InvalidateNeeded ) 
				{
					this.Invalidate();
				}
				return;
			}
			
			//middle marker			
			if	(this.Capture && e.Button == MouseButtons.Left && !m_bHitLeftMarker && !m_bHitRightMarker) 
			{
				ClientRect = this.ClientRectangle;
				if (this.Orientation == Orientation.Horizontal) 
				{
					if (e.X <= m_RectRange.Left)
					{
						offset = 0;
					}
					if (e.X >= m_RectRange.Right)
					{
						offset = 0;
					}
					Value2 = (int)GetInnerRangeValue(e.X + offset);					
				} 
				else 
				{
					if (e.Y >= m_RectRange.Bottom)
					{
						offset = 0;
					}
					if (e.Y <= m_RectRange.Top)
					{
						offset = 0;
					}
					Value2 = (int)GetInnerRangeValue(e.Y + offset);
				}
				InvalidateNeeded = true;
			}

			if (InvalidateNeeded) 
			{
				this.Invalidate();
				this.Update();
			}
			// A scroll event is sent after every left-button move, including moves of the range
			// marks.
			SendScrollEvent();			
		} 

		/// <summary>
		/// Handles the OnMouseUp event.
		/// </summary>
		/// <param name="e">MouseEventArgs</param>
		protected override void OnMouseUp(MouseEventArgs e)
		{								
			// A right click with a context menu returns early, so the drag flags and capture below
			// are not reset in that case.
			if (e.Button == MouseButtons.Right && base.m_ContextMenu != null) 
			{				
				m_ContextMenu.Show(this, new Point(e.X, e.Y));
				return;
			}

			//just invalidate it
			if (m_bHitLeftMarker && e.Button == MouseButtons.Left) 
			{
				this.Invalidate();
			} 
			else 
			{
				if (m_bHitRightMarker && e.Button == MouseButtons.Left) 
				{
					this.Invalidate();
				}
				else 
				{
					// Region clicks are reported only when no marker was dragged. The inner region
					// is tested before the outer one, and the outer event needs a point inside
					// RangeRect.
					if (LeftRightMarkerRect.Contains(new Point(e.X, e.Y))) 
					{
						InnerRegionClicked(e);
					} 
					else 
					{
						if (RangeRect.Contains(new Point(e.X, e.Y))) 
						{
							OuterRegionClicked(e);
						}
					}
				}
			}
			if (this.Orientation == Orientation.Horizontal) 
			{
				if (e.X <= m_RectRange.Left)
				{
					offset = 0;
				}
				if (e.X >= m_RectRange.Right)
				{
					offset = 0;
				}							
			} 
			else 
			{
				if (e.Y >= m_RectRange.Bottom)
				{
					offset = 0;
				}
				if (e.Y <= m_RectRange.Top)
				{
					offset = 0;
				}				
			}

			if (m_bMouseDown) 
			{
				m_bMouseDown = false;					
			}
			// Clearing capture and both hit flags ends any drag, so the next move does not keep
			// moving a marker.
			this.Capture = false;
			m_bHitLeftMarker = false;
			m_bHitRightMarker = false;			
			this.Invalidate(); 					
		}

		/// <summary>
		/// Handles the OnMouseWheel event.
		/// </summary>
		/// <param name="e">MouseEventArgs</param>
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			//adjust the middle marker only
			base.OnMouseWheel(e);
			int myValue = Value2;
			// Each wheel notch moves the middle value by a fixed 10 in the direction of Delta,
			// regardless of the Delta size.
			if (e.Delta > 0) 
			{
				myValue += 10;
			} 
			else 
			{
				myValue -= 10;
			}
			// The middle value is clamped to the current marker values, so the wheel never moves
			// it outside the marks.
			myValue = Math.Max(myValue, Value1);
			myValue = Math.Min(myValue, Value3);
			Value2 = myValue;
			this.Invalidate();
			SendScrollEvent();
		}

		/// <summary>
		/// Handles the OnKeyDown event.
		/// </summary>
		/// <param name="e">KeyEventArgs</param>
		protected override void OnKeyDown(KeyEventArgs e)
		{		
			//adjust the middle marker only
			base.OnKeyDown(e);
			bool InvalidateNeeded = false;
			int myValue = Value2;
			// KeyData is compared exactly, so keys pressed with a modifier do nothing here.
			if	(e.KeyData == Keys.Left || e.KeyData == Keys.Down) 
				{
				myValue -= SmallChange;
				InvalidateNeeded = true;
			}
			if (e.KeyData == Keys.Right || e.KeyData == Keys.Up) 
			{
				myValue += SmallChange;
				InvalidateNeeded = true;
			}

			if (e.KeyData == Keys.Prior) 
			{
				myValue -= LargeChange;
				InvalidateNeeded = true;
			}
			if (e.KeyData == Keys.Next) 
			{
				myValue += LargeChange;
				InvalidateNeeded = true;
			}

			if (e.KeyData == Keys.Home) 
			{
				// Home and End aim at the outer bounds, but the clamp below stops them at Value1
				// and Value3.
				myValue = OuterMin2;
				InvalidateNeeded = true;
			}

			if (e.KeyData == Keys.End) 
			{
				myValue = OuterMax2;
				InvalidateNeeded = true;
			}
			if (InvalidateNeeded) 
			{
				myValue = Math.Max(Value1, myValue);
				myValue = Math.Min(Value3, myValue);
				Value2 = myValue;
				SetValue2PixelPos(myValue);
			}
			// This repaint and the scroll event happen even for keys that changed nothing.
			this.Invalidate();
			SendScrollEvent();
		}
		#endregion

		/// <summary>
		/// Calculates the value of inner marker from a given position in pixel.
		/// </summary>
		/// <param name="position">Position in pixel.</param>
		/// <returns>Value of marker at position.</returns>
		protected virtual double GetInnerRangeValue(int position)
		{			
			double value = 0.0;
			// An empty or inverted outer range returns OuterMax1 before the step is used. The step
			// may be unset or stale in that case.
			if (OuterMin1 >= OuterMax1) 
			{
				return OuterMax1;
			}
			if (this.Orientation == Orientation.Horizontal) 
			{
				// This turns a pixel back into a value. With a step of 2 and a range left edge of
				// 10, pixel 120 gives OuterMin1 + 55. In vertical orientation the offset is
				// measured upward from the bottom edge, so larger values sit higher.
				value = OuterMin1 + (position - m_RectRange.Left) / m_Value1Step;
			} 
			else 
			{
				value = OuterMin1 + (m_RectRange.Bottom-position) / m_Value1Step;
			}
			// The middle value is clamped between the left and right marker values, so dragging or
			// clicking never puts it outside the range marks.
			value = Math.Max(Value1, value);
			value = Math.Min(Value3, value);
			if (m_bUseInteger) 
			{
				value = Math.Round(value, 0);
			}
			// Besides returning the value, this stores it and moves m_PixelPos2. The pixel is then
			// clamped between the two marker pixels, so the tracker is drawn inside the marks even
			// when rounding disagrees.
			m_dValue2 = value;			
			if (this.Orientation == Orientation.Horizontal) 
			{
				m_PixelPos2 = m_RectRange.Left + (m_dValue2 - OuterMin1) * m_Value1Step;
			} 
			else 
			{
				m_PixelPos2 = m_RectRange.Bottom - (m_dValue2 - OuterMin1) * m_Value1Step;
			}
			m_PixelPos2 = Math.Max(m_PixelPos2, m_PixelPos1);
			m_PixelPos2 = Math.Min(m_PixelPos2, m_PixelPos3);
			return value;
		}

		/// <summary>
		/// Calculates the value of outer marker from a given position in pixel.
		/// </summary>
		/// <param name="position">Position in pixel.</param>
		/// <returns>Value of marker at position.</returns>
		protected virtual double GetOuterRangeValue_1(int position)
		{
			// actual value
			double value = 0.0;
			if (OuterMin1 >= OuterMax1) 
			{
				return OuterMax1;
			}
			if (this.Orientation == Orientation.Horizontal) 
			{
				value = OuterMin1 + (position - m_RectRange.Left) / m_Value1Step;
			} 
			else 
			{
				value = OuterMin1 + (m_RectRange.Bottom-position) / m_Value1Step;
			}
			// Unlike the inner conversion, outer markers are clamped only to the outer range.
			// Value1 and Value3 apply their own ordering in their setters.
			value = Math.Max(OuterMin1, value);
			value = Math.Min(OuterMax1, value);
			return value;
		}

		/// <summary>
		/// Calculates the value of outer marker from a given position in pixel.
		/// </summary>
		/// <param name="position">Position in pixel.</param>
		/// <returns>Value of marker at position.</returns>
		protected virtual double GetOuterRangeValue_3(int position)
		{
			// actual value
			double value = 0.0;
			if (OuterMin2 >= OuterMax2) 
			{
				return OuterMax2;
			}
			if (this.Orientation == Orientation.Horizontal) 
			{
				// The right marker uses its own step and OuterMin2. The outer setters keep both
				// bounds equal, so both markers share one scale.
				value = OuterMin2 + (position - m_RectRange.Left) / m_Value3Step;
			} 
			else 
			{
				value = OuterMin2 + (m_RectRange.Bottom-position) / m_Value3Step;
			}
			value = Math.Max(OuterMin2, value);
			value = Math.Min(OuterMax2, value);
			return value;
		}

		/// <summary>
		/// Calculates the step size.
		/// </summary>
		protected override void CalcStepSize()
		{
			CalcStepSizeForValue_1();
			CalcStepSizeForValue_3();
		}
		
		/// <summary>
		/// Calculates the step width for left marker value.
		/// </summary>
		protected virtual void CalcStepSizeForValue_1()
		{
			// With an empty or inverted outer range, or a zero client size, the previous step is
			// kept. This means the division below never has a zero divisor.
			if (m_OuterMax1 > m_OuterMin1) 
			{					
				if (this.Orientation == Orientation.Horizontal) 
				{
					if (this.ClientRectangle.Width > 0)
					{					
						// The step is pixels per unit value, with one tracker width reserved at
						// each end. For example, a width of 220, a tracker width of 10 and an
						// outer range of 0 to 100 give (220 - 20) / 100 = 2 pixels per unit. The
						// cast to float drops precision before the value is stored as a double.
						m_Value1Step = (float)((double)this.ClientRectangle.Width - (2.0 * m_WidthTracker )) / (m_OuterMax1 - m_OuterMin1);					
					}
				} 
				else 
				{
					if (this.ClientRectangle.Height > 0)
					{						
						m_Value1Step = (float)((double)this.ClientRectangle.Height - (2.0 * m_WidthTracker )) / (m_OuterMax1 - m_OuterMin1);					
					}
				}
			}
		}
		
		/// <summary>
		/// Calculates the step width for right marker value.
		/// </summary>
		protected virtual void CalcStepSizeForValue_3()
		{
			// This branch needs a positive width even in vertical orientation, so a control with
			// zero width keeps its old vertical step.
			if (m_OuterMax2 > m_OuterMin2 && this.ClientRectangle.Width > 0) 
			{					
				if (this.Orientation == Orientation.Horizontal) 
				{
					if (this.ClientRectangle.Width > 0)
					{
						m_Value3Step = (float)((double)this.ClientRectangle.Width - (2.0 * m_WidthTracker )) / (m_OuterMax2 - m_OuterMin2);					
					}
				}
				else 
				{
					if (this.ClientRectangle.Height > 0)
					{						
						m_Value3Step = (float)((double)this.ClientRectangle.Height - (2.0 * m_WidthTracker )) / (m_OuterMax2 - m_OuterMin2);					
					}
				}
			}
		}

		/// <summary>
		/// Hook for setting the pixel position of the left marker. Does nothing here.
		/// </summary>
		/// <param name="val_1">Value to get the pixel position for</param>
		/// <returns>true</returns>
		protected virtual bool SetValue1PixelPos(double val_1)
		{
			// This hook intentionally has no body here. Derived classes can override it, and it is
			// called whenever Value1 changes and on resize.
			return true;
		}

		/// <summary>
		/// Gets the pixel position according to a value.
		/// </summary>
		/// <param name="val_2">Value to get the pixel position for.</param>
		/// <returns>true when inner min &lt; inner max, false otherwise.</returns>
		protected virtual bool SetValue2PixelPos(double val_2)
		{			
			//outer left marker position
			if (this.Orientation == Orientation.Horizontal) 
			{
				// Both marker pixels are recomputed here from the stored values, not from the
				// argument. Any caller of this method therefore also refreshes the range marks'
				// positions.
				m_PixelPos1 = m_RectRange.Left + (m_Value1 - OuterMin1) * m_Value1Step;
				m_PixelPos3 = m_RectRange.Left + (m_Value3 - OuterMin2) * m_Value3Step;
			} 
			else 
			{
				m_PixelPos1 = m_RectRange.Bottom - (m_Value1 - OuterMin1) * m_Value1Step;
				m_PixelPos3 = m_RectRange.Bottom - (m_Value3 - OuterMin2) * m_Value3Step;
			}

			// Both branches compute the same tracker pixel. Only an inner range with InnerMin
			// below InnerMax invalidates and returns true.
			if (InnerMin >= InnerMax) 
			{
				//no range adjustments
				if (this.Orientation == Orientation.Horizontal) 
				{
					m_PixelPos2 = m_RectRange.Left + (val_2 - OuterMin1) * m_Value1Step;
				} 
				else 
				{
					m_PixelPos2 = m_RectRange.Bottom - (val_2 - OuterMin1) * m_Value1Step;
				}
				return false;
			} 
			else 
			{
				//with range adjustments per value
				//slider ball is moved, also in the range setttings
				if (this.Orientation == Orientation.Horizontal) 
				{
					m_PixelPos2 = m_RectRange.Left + (val_2 - OuterMin1) * m_Value1Step;
				} 
				else 
				{
					m_PixelPos2 = m_RectRange.Bottom - (val_2 - OuterMin1) * m_Value1Step;
				}
				this.Invalidate();
			}
			return true;
		}

		/// <summary>
		/// Hook for setting the pixel position of the right marker. Does nothing here.
		/// </summary>
		/// <param name="val_3">Value to get the pixel position for.</param>
		/// <returns>true</returns>
		protected virtual bool SetValue3PixelPos(double val_3)
		{
			// This hook intentionally has no body here and is called whenever Value3 changes.
			return true;
		}
		#endregion

		#region Properties

		/// <summary>
		/// Returns the middle range panel between left and right marker.
		/// </summary>
		[Browsable(false)]
		public VelmeTro.Drawing.LMSBufferedPanel MiddelRangePanel
		{
			get
			{
				if (m_BetweenLeftRightMarkPanel != null)
					return m_BetweenLeftRightMarkPanel;
				else 
					return null;
			}					
		}

		/// <summary>
		/// Sets a backgroung image.
		/// </summary>
		[Browsable(true)]
		public Bitmap BackroundImage
		{
			get				
			{
				return	m_BackroundBitmap;			
			}
			set
			{
				m_BackroundBitmap = value;
				this.Invalidate();
				// Update paints immediately instead of waiting for the message loop.
				this.Update();
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether and how the focus rectangle is shown.
		/// </summary>
		[Category("Behavior"),
		Browsable(true)]
		public bool ShowFocusRect
		{
			get				
			{
				return	m_bShowFocus;			
			}
			set
			{
				// No repaint is requested here, so the change shows at the next paint.
				m_bShowFocus = value;
			}
		}

		/// <summary>
		/// Gets or sets the inner min value. Used for background range coloring.
		/// </summary>
		[Category("Behavior"),
		Browsable(true)]
		public int InnerMin
		{
			get				
			{
				return	m_InnerMin1;			
			}
			set
			{
				m_InnerMin1 = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the inner max value. Used for background range coloring.
		/// </summary>
		[Category("Behavior"),
		Browsable(true)]
		public int InnerMax
		{
			get				
			{
				return	m_InnerMax1;			
			}
			set
			{
				m_InnerMax1 = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the outer min value. Used for background range coloring.
		/// </summary>
		[Category("Behavior"),
		Browsable(true)]
		public int OuterMin1
		{
			get				
			{
				return	m_OuterMin1;			
			}
			set
			{
				// Setting either outer minimum sets both, so the left and right scales always
				// start at the same value after any of these setters.
				m_OuterMin1 = value;
				m_OuterMin2 = value;
				CalcStepSize();
				this.Invalidate();
			}
		}
		
		/// <summary>
		/// Gets or sets the outer max value. Used for background range coloring.
		/// </summary>
		[Category("Behavior"),
		Browsable(true)]
		public int OuterMax1
		{
			get				
			{
				return	m_OuterMax1;			
			}
			set
			{
				// Setting either outer maximum sets both, and then both step sizes are
				// recalculated.
				m_OuterMax1 = value;
				m_OuterMax2 = value;
				CalcStepSize();
				this.Invalidate();
			}
		}
		
		/// <summary>
		/// Gets or sets the outer min value. Used for background range coloring.
		/// </summary>
		[Category("Behavior"),
		Browsable(true)]
		public int OuterMin2
		{
			get				
			{
				return	m_OuterMin2;			
			}
			set
			{
				m_OuterMin2 = value;
				m_OuterMin1 = value;
				CalcStepSize();
				this.Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the outer max value. Used for background range coloring.
		/// </summary>
		[Category("Behavior"),
		Browsable(true)]
		public int OuterMax2
		{
			get				
			{
				return	m_OuterMax2;			
			}
			set
			{
				m_OuterMax2 = value;
				m_OuterMax1 = value;
				CalcStepSize();
				this.Invalidate();
			}
		}
		
		/// <summary>
		/// Gets or sets the value in track bar for left value marker.
		/// </summary>
		[Category("Behavior"),
		Browsable(true)]
		public int Value1
		{
			get				
			{
				return	m_Value1;			
			}
			set
			{
				int oldVal = m_Value1;
				// Value1 is clamped to the outer range and then kept at or below Value3. For
				// example, with 0 to 100 and Value3 = 40, setting 70 stores 40.
				m_Value1 = Math.Min(Math.Max(OuterMin1, value), OuterMax1);	
				m_Value1 = Math.Min(m_Value1, m_Value3);
				CalcStepSizeForValue_1();
				SetValue1PixelPos(m_Value1);
				//set the new value (REFRESHES THROUGH INVALIDATE IN SETVALUEPIXELPOS)				
				SetValue2PixelPos(m_Value2);
				PositionRangeMarks();
				// The event fires only when the clamped value actually differs, so setting an
				// out-of-range value that clamps to the current one raises nothing.
				if (oldVal != m_Value1) Value1Changed();
				this.Invalidate();
				// This forces an immediate repaint after the value and the marks have moved.
				this.Update();
			}
		}

		/// <summary>
		/// Gets or sets the value in track bar for middle value marker.
		/// </summary>
		[Category("Behavior"),
		Browsable(true)]
		public int Value2
		{
			get				
			{
				return	m_Value2;			
			}
			set
			{	
				int val = value;
				// This setter does not clamp. Mouse, wheel and keyboard paths clamp to
				// Value1..Value3 before assigning, and direct callers must do the same. The event
				// fires before the pixel position is updated.
				if (val != m_Value2) 
				{
					m_Value2 = val;
					Value2Changed();
				}
				SetValue2PixelPos(val);
				this.Invalidate(); // for BackRange image with rounded rect
				this.Update();
			}
		}

		/// <summary>
		/// Gets or sets the value in track bar for middle value marker.
		/// </summary>
		[Category("Behavior"),
		Browsable(false)]
		public int Value2WithoutEvent
		{
			get				
			{
				return	m_Value2;			
			}
			set
			{					
				// This is the same as Value2 but never raises EventValue2Changed. It is meant for
				// programmatic updates that should not echo back to listeners.
				int val = value;
				if (val != m_Value2) 
				{
					m_Value2 = val;
				}
				SetValue2PixelPos(val);
				this.Invalidate(); // for BackRange image with rounded rect
				this.Update();
			}
		}

		/// <summary>
		/// Gets or sets the value in track bar for right value marker.
		/// </summary>
		[Category("Behavior"),
		Browsable(true)]
		public int Value3
		{
			get				
			{
				return	m_Value3;			
			}
			set
			{
				int oldVal = m_Value3;
				// Value3 is clamped to the outer range and then kept at or above Value1, which
				// preserves Value1 <= Value3.
				m_Value3 = Math.Min(Math.Max(OuterMin2, value), OuterMax2);	
				m_Value3 = Math.Max(m_Value3, m_Value1);
				CalcStepSizeForValue_3();
				SetValue3PixelPos(m_Value3);
				//set the new value (REFRESHES THROUGH INVALIDATE IN SETVALUEPIXELPOS)				
				SetValue2PixelPos(m_Value2);
				PositionRangeMarks();
				if (oldVal != m_Value3) Value3Changed();
				this.Invalidate();
				this.Update();
			}
		}

		/// <summary>
		/// Returns 1.
		/// </summary>
		[Category("Behavior"),
		Browsable(false)]
		public new int Minimum 
		{
			// This hides the base property with a fixed value. The range here is defined by the
			// outer min and max properties.
			get {return 1;}
		}

		/// <summary>
		/// Returns 1.
		/// </summary>
		[Category("Behavior"),
		Browsable(false)]
		public new int Maximum 
		{
			// This hides the base property with a fixed value, like Minimum.
			get {return 1;}
		}

		/// <summary>
		/// Gets or sets the visibility of the left marker.
		/// </summary>
		[Category("Special Properties"),
		Description("Hides the left range marker "),
		Browsable(true),
		DefaultValue(false)]
		public bool HideLeftMarker
		{
			get				
			{
				return	m_bHideLeftMarker;			
			}
			set
			{
				m_bHideLeftMarker = value;
				this.Invalidate();
			}
		}
		
		/// <summary>
		/// Gets or sets the visibility of the right marker.
		/// </summary>
		[Category("Special Properties"),
		Description("Hides the right range marker "),
		Browsable(true),
		DefaultValue(false)]
		public bool HideRightMarker
		{
			get				
			{
				return	m_bHideRightMarker;			
			}
			set
			{
				m_bHideRightMarker = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets if the position of the left marker can be changed by the user.
		/// </summary>
		[Category("Special Properties"),
		Description("Left Marker cannot be manually be moved ! Used when position is set from outside. "),
		Browsable(true),
		DefaultValue(false)]
		public bool LeftMarkerAutopos
		{
			get				
			{
				return	m_bLeftMarkerAutopos;			
			}
			set
			{
				m_bLeftMarkerAutopos = value;
				this.Invalidate();
			}
		}
		
		/// <summary>
		/// Gets or sets if the position of the right marker can be changed by the user.
		/// </summary>
		[Category("Special Properties"),
		Description("Right Marker cannot be manually be moved ! Used when position is set from outside. "),
		Browsable(true),
		DefaultValue(false)]
		public bool RightMarkerAutopos
		{
			get				
			{
				return	m_bRightMarkerAutopos;			
			}
			set
			{
				m_bRightMarkerAutopos = value;
				this.Invalidate();
			}
		}
	
		/// <summary>
		/// Gets or sets if whether no inner tracker is displayed. Displays just the range marks.
		/// </summary>
		[Category("Special Properties"),
		Description("Use only min/max settings without tracker in range "),
		Browsable(true),
		DefaultValue(false)]
		public bool MinMaxTracker
		{
			get				
			{
				return	m_bUseInRangeTracker;			
			}
			set
			{
				m_bUseInRangeTracker = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets if whether min and max value marks are displayed.
		/// </summary>
		[Category("Special Properties"),
		Description("Show min and max marks of value range "),
		Browsable(false),
		DefaultValue(false)]
		public bool MinMaxMark
		{
			get				
			{
				return	m_bMinMaxMark;			
			}
			set
			{
				m_bMinMaxMark = value;
				this.Invalidate();
			}
		}
		
		/// <summary>
		/// Gets or sets whether a mark at the center value is displayed.
		/// </summary>
		[Category("Special Properties"),
		Description("Show center point tick mark "),
		Browsable(false),
		DefaultValue(false)]
		public bool CenterMark
		{
			get				
			{
				return	m_bCentralMark;			
			}
			set
			{
				m_bCentralMark = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets whether ticks are displayed.
		/// </summary>
		[Category("Special Properties"),
		Description("Show tick marks "),
		Browsable(false),
		DefaultValue(true)]
		public bool ShowTicks
		{
			get				
			{
				return	m_bShowTicks;			
			}
			set
			{
				m_bShowTicks = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets a bitmap displayed in the center of the track bar.
		/// </summary>
		[Browsable(true)]
		public Bitmap RangeImage
		{
			get				
			{
				return	m_RangeBitmap;			
			}
			set
			{
				m_RangeBitmap = value;
				this.Invalidate();
				this.Update();
			}
		}

		/// <summary>
		/// Gets or sets if to use two half colors for the background of the range track bar.
		/// The color of each half is set by the MaxColor and  MinColor properties.
		/// If false, the FillColor is used.
		/// </summary>
		public bool BackgroundTwoColorMode
		{
			get {return this.m_bBackgroundTwoColorMode ;}
			set 
			{
				m_bBackgroundTwoColorMode = value;
				// Refresh invalidates and repaints at once, so color changes show immediately.
				this.Refresh();
			}
		}

		/// <summary>
		/// Gets or sets the background of the range track bar from the right marker to the end of the range.
		/// Needs <see cref="BackgroundTwoColorMode"/> to be set  to true.
		/// </summary>
		public Color MaxColor 
		{
			get {return m_cMaxColor  ;}
			set 
			{
				m_cMaxColor = value;
				this.Refresh();
			}
		}

		/// <summary>
		/// Gets or sets the background of the range track bar from the start of the range to the left marker.
		/// Needs <see cref="BackgroundTwoColorMode"/> to be set  to true.
		/// </summary>
		public Color MinColor 
		{
			get {return m_cMinColor   ;}
			set 
			{
				m_cMinColor = value;
				this.Refresh();
			}
		}
		#endregion //Properties
	}
	#endregion
}
