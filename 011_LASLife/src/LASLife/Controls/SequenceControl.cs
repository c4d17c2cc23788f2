/*
 * Draws a list of sequence items as a row of arrow-shaped segments on a gray bar. Breaks and
 * triggers get fixed widths, and the other items share the remaining width. CalculateItemRegions
 * builds each item's Path, MouseOverPath and hit-test Region whenever the list is replaced or the
 * control resizes, and painting and mouse handling read those. Hovering sets MouseOver flags and a
 * tooltip, and a left click toggles Active and reports the new SelectedIndex. Double-clicking a
 * hovered break raises PauseDoubleClicked. Items with a LoopToNextID get a red bracket and a loop
 * count above the bar.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.Windows.Forms;
using System.Resources;
using SoftwarePatterns;
using System.Drawing.Text;
using System.Diagnostics;
using VelmeTro.General;

namespace LASLife.Controls
{
	public class SequenceControl : System.Windows.Forms.Control
	{
		#region Widget
		/// <summary>
		/// This is the last value written through SelectedIndex. It only suppresses repeated
		/// SelectedIndexChanged events, because the getter recomputes the index from the items'
		/// Active flags.
		/// </summary>
		private int m_SelectedIndex = -1;

		public event EventHandler SelectedIndexChanged;

		/// <summary>
		/// Raised from OnDoubleClick with a PauseDoubleClickArgs whose Index uses the same
		/// numbering as SetPauseTime.
		/// </summary>
		public event EventHandler PauseDoubleClicked;

		private System.Windows.Forms.ToolTip	m_ToolTip;

		/// <summary>
		/// The item with this ID is painted RedBrown, which overrides the active and break colors.
		/// </summary>
		private uint m_CurrentScanElementID;

		/// <summary>
		/// Fixed pixel widths for break and trigger segments. The trigger length also sets the
		/// height of the gray bar in OnPaint.
		/// </summary>
		const int m_nBreakLength = 35;
      const int m_nTriggerLength = 25;
		
		/// <summary>
		/// The getter returns the live list, so items added to it get geometry only when
		/// CalculateItemRegions runs again, for example on resize. The setter rebuilds the geometry
		/// and repaints at once.
		/// </summary>
		public System.Collections.ArrayList SequenceItems
		{
			get
			{
				return m_SequenceList;
			}
			set
			{
				m_SequenceList = value;

				CalculateItemRegions();
				Invalidate();
            this.Update();
			}
		}

		public uint CurrentScanElementID
		{
			set
			{
				// Repaints only when the ID actually changes.
				if(m_CurrentScanElementID != value)
				{
					m_CurrentScanElementID = value;
					Invalidate();
               this.Update();
				}
			}
		}

		private System.Collections.ArrayList	m_SequenceList;
      #endregion
      #region Module
      public SequenceControl()
		{
			this.ResizeRedraw = true;

			// User painting with AllPaintingInWmPaint and DoubleBuffer draws everything from
			// OnPaint into a buffer. Without it, the frequent Invalidate and Update pairs would
			// flicker.
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);

			m_SequenceList		    = new System.Collections.ArrayList();
			m_ToolTip			    = new System.Windows.Forms.ToolTip();
		}

		/// <summary>
		/// The getter reads the Active flags, not m_SelectedIndex, so it can differ from the last
		/// value set. The setter raises SelectedIndexChanged only for a value that differs from the
		/// stored one.
		/// </summary>
		public int SelectedIndex
		{
			get
			{
				return GetSelectedIndex();
			}
			set
			{
				if ( m_SelectedIndex != value )
				{
					m_SelectedIndex = value;

					if ( SelectedIndexChanged != null ) 
					{
						SelectedIndexChanged(this, new System.EventArgs());
					}
				}
			}
		}

		public string SelectedID
		{
			set 
			{
				// The first pass activates every item whose Identifier matches and deactivates all
				// the others, remembering the numeric ID of the last match. If nothing matches,
				// every item is left inactive and no repaint or event follows.
				string sSID = value;
				bool bChanged = false;
				int nIndex = -1;
				SequenceItem item = null;

				foreach(SequenceItem sequenceItem in m_SequenceList)
				{

					if (sSID == sequenceItem.Identifier)
					{
						sequenceItem.Active = true;
						bChanged = true;
						nIndex = (int)sequenceItem.ID;
					}
					else
					{
						sequenceItem.Active = false;
					}

				}
				// The second pass also activates every item that shares that numeric ID, so they
				// are selected together.
				foreach(SequenceItem sequenceItem in m_SequenceList)
				{
					if (nIndex == (int)sequenceItem.ID)
					{
						sequenceItem.Active = true;
						item = sequenceItem;
					}
				}
				if (bChanged)
				{
					Invalidate();
					this.Update();
					if (item != null)
						SelectedIndex = GetSelectedIndex();
				}
			}
			get
			{
				// Returns the Identifier of the last active item, or an empty string when none is
				// active.
				string sSelectedID="";
				
				foreach(SequenceItem sequenceItem in m_SequenceList)
				{
					if (sequenceItem.Active)
					{
						sSelectedID = sequenceItem.Identifier;
					}
				}
				return sSelectedID;
			}
		}

		public bool IsPauseItemActive
		{
			get
			{
				// True when any active item is a break.
				bool bIsPauseItemActive = false;
				foreach (SequenceItem sequenceItem in m_SequenceList)
				{
					if (sequenceItem.Active && sequenceItem.SequenceType==ESequenceType.eBreak)
						bIsPauseItemActive = true;
				}
				return bIsPauseItemActive;
			}
		}

		/// <summary>
		/// Index counts every item except triggers, the same numbering as GetSelectedIndex and
		/// PauseDoubleClickArgs.Index. Example: for [scan, trigger, break] the break is index 1. If
		/// that position is not a break, nothing changes.
		/// </summary>
		public void SetPauseTime(int Index, string sTime)
		{
			int x = 0;
			foreach(SequenceItem item in m_SequenceList)
			{
				if (Index == x && item.SequenceType==ESequenceType.eBreak)
				{
					item.WaitTime = sTime;
					Refresh();
					
				}
				if (item.SequenceType != ESequenceType.eTrigger)
					x++;
			}
		}
		/// <summary>
		/// Draws the border lines, the gray bar, each segment with its label, and the ticks and
		/// captions under breaks and triggers, then the loop brackets. Exceptions go to a
		/// DebugTracer instead of leaving the paint handler.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)    
		{
			base.OnPaint(e);

			try
			{

				Graphics g = e.Graphics;

				g.SmoothingMode = SmoothingMode.AntiAlias;

				g.DrawLine(Pens.Black, 0, 0, ClientRectangle.Right, 0);
				g.DrawLine(Pens.Black, 0, ClientRectangle.Bottom-1, ClientRectangle.Right, ClientRectangle.Bottom-1);

				// The bar runs from 50 to 25 px above the bottom. The segments built by
				// CalculateItemRegions sit 44 px above the bottom and are 13 px high, so they lie
				// inside it.
				Rectangle rBar = new Rectangle(5, ClientRectangle.Bottom - 50, ClientRectangle.Width - 10, m_nTriggerLength);
				DrawBackgroundBar(g, rBar);

				// These flags carry state from a trigger to the very next drawn item. That item
				// then omits its left notch edges, so it appears joined to the trigger.
				bool bFollowsTrigger = false;
				bool bMouseOverTrigger = false;

				foreach(SequenceItem item in m_SequenceList)
				{					
					string sItemText = item.Text;
					Color itemColor = Color.White;
					Pen itemPen = Pens.Black;
					Brush itemBrush = Brushes.Black;

					// Color precedence is current scan element (RedBrown), then active (CoralRed),
					// then break (SandYellow). A break always shows "II" instead of its Text.
					if (item.SequenceType == ESequenceType.eBreak)
					{
						itemColor = LMSColor.SandYellow;
						sItemText = "II";
					}
					if (item.Active)
					{
						itemColor = LMSColor.CoralRed;
						itemBrush = Brushes.White;
					}
					if (item.ID == m_CurrentScanElementID)
					{
						itemColor = LMSColor.RedBrown;
						itemBrush = Brushes.White;
					}

					GraphicsPath path = item.Path;
					Brush itemBgBrush  = new SolidBrush(itemColor);

					// The hover path is 1 px taller at the top and bottom, so a hovered segment
					// appears to grow.
					if (item.MouseOver) 
					{
						path = item.MouseOverPath;
					}

					if (path != null)
					{
						if (item.SequenceType!=ESequenceType.eTrigger)
						{
							g.FillPath(itemBgBrush, path);
							if (!(bFollowsTrigger == true || bMouseOverTrigger == true))
							{
								g.DrawPath(itemPen, path);
							}
							else
							{
								// Drawing only edges 0-1 to 3-4 of a six-point shape leaves out
								// its left notch. That notch is edges 4-5 and 5-0.
								PointF[] points = path.PathPoints;
								if (path.PointCount==6)
								{
									g.DrawLine(Pens.Black, points[0], points[1]);
									g.DrawLine(Pens.Black, points[1], points[2]);
									g.DrawLine(Pens.Black, points[2], points[3]);
									g.DrawLine(Pens.Black, points[3], points[4]);
								}
							}
						}
						else
						{
							// The gradient runs from the top-left corner to the right tip, from
							// YellowGreen into the item color. A trigger never outlines its right
							// tip. A five-point trigger in first position outlines its flat left
							// edge, and a six-point one drops its notch after another trigger.
							PointF[] points		  = path.PathPoints;
							LinearGradientBrush lg = new LinearGradientBrush(points[0], points[2], Color.YellowGreen, itemColor);
							g.FillPath(lg, path);
							if (path.PointCount==5)
							{
								g.DrawLine(Pens.Black, points[0], points[1]);
								g.DrawLine(Pens.Black, points[3], points[4]);
								g.DrawLine(Pens.Black, points[4], points[0]);
							}
							if (path.PointCount==6)
							{
								g.DrawLine(Pens.Black, points[0], points[1]);
								g.DrawLine(Pens.Black, points[3], points[4]);
								if (!(bFollowsTrigger == true || bMouseOverTrigger == true))
								{
									g.DrawLine(Pens.Black, points[4], points[5]);
									g.DrawLine(Pens.Black, points[5], points[0]);
								}
							}
						}

						StringFormat sf = new StringFormat();
						sf.Alignment = StringAlignment.Center;
						sf.LineAlignment = StringAlignment.Center;
						g.TextRenderingHint	= TextRenderingHint.AntiAlias;
						g.TextContrast = 0;
						g.DrawString(sItemText, this.Font, itemBrush, item.Region.GetBounds(g), sf);
						if (item.SequenceType == ESequenceType.eBreak)
						{
							// A 5 px tick hangs at the segment's center just below the bar, with
							// the WaitTime text 7 px below the bar. Triggers do the same in green
							// with TriggerText.
							RectangleF bounds = (RectangleF)item.Region.GetBounds(g);
							int nLeft		  = Convert.ToInt32(bounds.Left + bounds.Width/2f);
							int nTop		  = rBar.Bottom + 2;
							g.DrawLine(Pens.Black, nLeft, nTop, nLeft, nTop + 5);
							bounds.Y          = nTop+7;
							g.DrawString(item.WaitTime, this.Font, Brushes.Black, bounds, sf);
						}

						// Reset after each drawn item so the trigger state affects only the next
						// one.
						bFollowsTrigger=false;
						bMouseOverTrigger=false;
						if (item.SequenceType==ESequenceType.eTrigger)
						{
							RectangleF bounds = (RectangleF)item.Region.GetBounds(g);
							int nLeft = Convert.ToInt32(bounds.Left + bounds.Width/2f);
							int nTop  = rBar.Bottom+2;
							g.DrawLine(Pens.Green, nLeft, nTop, nLeft, nTop + 5);
							bounds.Y = nTop+7;
							g.DrawString(item.TriggerText, this.Font, Brushes.Green, bounds, sf);
							bFollowsTrigger = true;
							bMouseOverTrigger = item.MouseOver;
						}

					}
				}

				g.SmoothingMode = SmoothingMode.Default;

				DrawLoops(g, rBar);
			}
			catch(Exception ex)
			{
				DebugTracer t = new DebugTracer();
				t.Write(ex.Message);
				t.Trace();
			}
		}

		/// <summary>
		/// Each loop bracket rises from 14 px left of the item's right end, crosses to 4 px right
		/// of the target's left edge and drops into the bar with an arrow. yStart grows by 5 per
		/// loop, so brackets stack at 14, 19, 24 px above the bar.
		/// </summary>
		protected void DrawLoops(System.Drawing.Graphics g, Rectangle rBar)
		{
			int yStart = 14;

			foreach(SequenceItem item in m_SequenceList)
			{					
				if (item.LoopToNextID != 0 && item.Region != null)
				{
					Pen loopPen			= new Pen(LMSColor.CoralRed,2f);
					RectangleF bounds	= (RectangleF)item.Region.GetBounds(g);
					Rectangle itemRect  = Rectangle.Truncate(bounds);
					Rectangle nextRect  = GetRectForItem(g, item.LoopToNextID);

					g.DrawLine(loopPen, itemRect.Right-14, rBar.Top, itemRect.Right-14, rBar.Top - yStart);
					g.DrawLine(loopPen, itemRect.Right-14, rBar.Top - yStart, nextRect.Left+4, rBar.Top - yStart);
					g.DrawLine(loopPen, nextRect.Left+4, rBar.Top - yStart, nextRect.Left+4, rBar.Top);
                    DrawArrow(g, LMSColor.CoralRed, new Point(nextRect.Left + 4, rBar.Top - 2), false);

					// While the loop runs, the label shows done / total. Example: LoopCount 5 with
					// RemainingLoopCount 3 shows "2 / 5". The label is right-aligned just left of
					// the rising stroke.
					string sNumber = item.LoopCount.ToString();
					if (item.LoopRunning)
						sNumber = (item.LoopCount - item.RemainingLoopCount).ToString() + " / " + sNumber;

					SizeF numberSize        = g.MeasureString(sNumber, this.Font);
					numberSize.Width       += 10;
                    RectangleF numberBounds = new RectangleF(new PointF(itemRect.Right - 16 - numberSize.Width, rBar.Top - numberSize.Height), numberSize);
                    
                    g.TextRenderingHint = TextRenderingHint.AntiAlias;
                    g.TextContrast = 0;
                    StringFormat sf = new StringFormat();
                    sf.Alignment	= StringAlignment.Far;
                    g.DrawString(sNumber, this.Font, new SolidBrush(LMSColor.CoralRed), numberBounds, sf);

					yStart += 5;
				}
			}
		}

		/// <summary>
		/// Draws three vertical strokes on each side of startPoint, leaving columns X-1 and X
		/// empty. With bUp false, the inner strokes reach down to startPoint.Y and the outer ones
		/// stop 2 and 4 px higher, forming a downward head. bUp mirrors this upwards. Smoothing is
		/// left at Default afterwards.
		/// </summary>
		private void DrawArrow(Graphics g, Color col, Point startPoint, bool bUp)
		{
			g.SmoothingMode = SmoothingMode.AntiAlias;
			Pen arrowPen = new Pen(col,1);
			Point pointFrom;
			Point pointTo;

			if (!bUp)
			{
				pointFrom = new Point(startPoint.X-2, startPoint.Y);
				pointTo = new Point(startPoint.X-2, startPoint.Y-6);
				g.DrawLine(arrowPen, pointFrom, pointTo);
				pointFrom = new Point(startPoint.X-3, startPoint.Y-2);
				pointTo = new Point(startPoint.X-3, startPoint.Y-7);
				g.DrawLine(arrowPen, pointFrom, pointTo);
				pointFrom = new Point(startPoint.X-4, startPoint.Y-4);
				pointTo = new Point(startPoint.X-4, startPoint.Y-8);
				g.DrawLine(arrowPen, pointFrom, pointTo);

				pointFrom = new Point(startPoint.X+1, startPoint.Y);
				pointTo = new Point(startPoint.X+1, startPoint.Y-6);
				g.DrawLine(arrowPen, pointFrom, pointTo);
				pointFrom = new Point(startPoint.X+2, startPoint.Y-2);
				pointTo = new Point(startPoint.X+2, startPoint.Y-7);
				g.DrawLine(arrowPen, pointFrom, pointTo);
				pointFrom = new Point(startPoint.X+3, startPoint.Y-4);
				pointTo = new Point(startPoint.X+3, startPoint.Y-8);
				g.DrawLine(arrowPen, pointFrom, pointTo);

			}
			else
			{
				pointFrom = new Point(startPoint.X-2, startPoint.Y);
				pointTo = new Point(startPoint.X-2, startPoint.Y+6);
				g.DrawLine(arrowPen, pointFrom, pointTo);
				pointFrom = new Point(startPoint.X-3, startPoint.Y+2);
				pointTo = new Point(startPoint.X-3, startPoint.Y+7);
				g.DrawLine(arrowPen, pointFrom, pointTo);
				pointFrom = new Point(startPoint.X-4, startPoint.Y+4);
				pointTo = new Point(startPoint.X-4, startPoint.Y+8);
				g.DrawLine(arrowPen, pointFrom, pointTo);

				pointFrom = new Point(startPoint.X+1, startPoint.Y);
				pointTo = new Point(startPoint.X+1, startPoint.Y+6);
				g.DrawLine(arrowPen, pointFrom, pointTo);
				pointFrom = new Point(startPoint.X+2, startPoint.Y+2);
				pointTo = new Point(startPoint.X+2, startPoint.Y+7);
				g.DrawLine(arrowPen, pointFrom, pointTo);
				pointFrom = new Point(startPoint.X+3, startPoint.Y+4);
				pointTo = new Point(startPoint.X+3, startPoint.Y+8);
				g.DrawLine(arrowPen, pointFrom, pointTo);
			}
			
			arrowPen.Dispose();

			g.SmoothingMode = SmoothingMode.Default;
		}

		/// <summary>
		/// Finds the loop target. It is either a break whose Identifier is the ID followed by
		/// "_Break" or any item with that ID, whichever comes first in the list. Returns an empty
		/// rectangle at the origin when nothing matches.
		/// </summary>
		private Rectangle GetRectForItem(System.Drawing.Graphics g, uint ID)
		{
			RectangleF bounds = new RectangleF(0f,0f,0f,0f);
			foreach(SequenceItem item in m_SequenceList)
			{
				if (item.SequenceType == ESequenceType.eBreak &&
					item.Identifier == ID.ToString()+"_Break")
				{
					bounds = (RectangleF)item.Region.GetBounds(g);
					break;
				}
				else
				{
					if (item.ID == ID)
					{
						bounds = (RectangleF)item.Region.GetBounds(g);
						break;
					}
				}
			}

			return Rectangle.Truncate(bounds);
		}

		/// <summary>
		/// Once a segment under the cursor is found, every item sharing its ID is marked hovered,
		/// and later items with that ID count as hits too. Other items are cleared as the loop
		/// passes them. The tooltip shows the Text of the last item with that ID.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			int nPreviousMouseOverID = -1;
			string sCaption = "";
			bool bShowTooltip = false;
			foreach(SequenceItem item in m_SequenceList)
			{
				if (item.Region != null)
				{
					if (item.Region.IsVisible(new Point(e.X, e.Y)) ||
						nPreviousMouseOverID == (int)item.ID)
					{
						Cursor.Current = Cursors.Hand;
						nPreviousMouseOverID = (int)item.ID;

						foreach(SequenceItem next in m_SequenceList)
						{
							if (nPreviousMouseOverID == (int)next.ID)
							{
								next.MouseOver	= true;
								sCaption		= next.Text;
								bShowTooltip	= true;
							}
						}

					}
					else
					{
						if (nPreviousMouseOverID != (int)item.ID)
							item.MouseOver = false;
					}
				}
			}

			// Every mouse move repaints synchronously.
			Invalidate();
			this.Update();

			if (bShowTooltip)
			{
				m_ToolTip.SetToolTip(this,sCaption);
				m_ToolTip.Active = true;
			}
			else
				m_ToolTip.Active = false;
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			SequenceItem activatedSequenceItem = null;
			if (e.Button == System.Windows.Forms.MouseButtons.Left)
			{
				// If regions overlap, the last segment hit in list order decides the ID.
				int nPreviousMouseOverID = -1;
				bool bLastMouseOverItem = false;
				foreach(SequenceItem item in m_SequenceList)
				{
					if (item.Region != null)
					{
						if (item.Region.IsVisible(new Point(e.X, e.Y))) 
						{
							bLastMouseOverItem = true;
							nPreviousMouseOverID = (int)item.ID;
						}
					}
				}

				if (bLastMouseOverItem)
				{
					// Items hit by the click or sharing the hit ID have Active toggled, and all
					// others are deactivated. A click outside every region changes nothing.
					foreach(SequenceItem sequenceItem in m_SequenceList)
					{
						if (sequenceItem.Region.IsVisible(new Point(e.X, e.Y)) ||
							nPreviousMouseOverID == (int)sequenceItem.ID)
						{
							if (!sequenceItem.Active)
							{
								sequenceItem.Active = true;
								activatedSequenceItem = sequenceItem;
								CalculateItemRegions();
							}
							else
							{
								sequenceItem.Active = false;
								CalculateItemRegions();
							}
						}
						else
						{
							if (nPreviousMouseOverID != (int)sequenceItem.ID)
								sequenceItem.Active = false;
						}
					}

					// Only a newly activated item updates SelectedIndex. Deselecting with a second
					// click raises no SelectedIndexChanged.
					if (activatedSequenceItem != null)
						SelectedIndex = GetSelectedIndex();

					Invalidate();
					this.Update();	
				}
			}
			base.OnMouseUp (e);
		}

		/// <summary>
		/// Hides the tooltip and clears all hover flags so no segment stays enlarged.
		/// </summary>
		protected override void OnMouseLeave(System.EventArgs e)
		{
			base.OnMouseLeave (e);
			m_ToolTip.Active = false;
			foreach(SequenceItem item in m_SequenceList)
			{
				item.MouseOver = false;
			}
			Invalidate();
         this.Update();
		}

		/// <summary>
		/// The event fires once for each hovered break. Its Index counts non-trigger items, so for
		/// [scan, trigger, break] it reports 1, which can be passed back to SetPauseTime.
		/// </summary>
		protected override void OnDoubleClick(System.EventArgs e)
		{
			int x = 0;
			foreach(SequenceItem item in m_SequenceList)
			{
				if (item.MouseOver && item.SequenceType==ESequenceType.eBreak)
				{
					if (PauseDoubleClicked != null)
					{
						PauseDoubleClickArgs args = new PauseDoubleClickArgs();
						args.Index = x;
						PauseDoubleClicked(this, args);
					}
				}
				if (item.SequenceType != ESequenceType.eTrigger)
					x++;
			}
		}

		/// <summary>
		/// The segment geometry depends on ClientRectangle, so it is rebuilt on every resize.
		/// </summary>
		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize (e);
			CalculateItemRegions();
		}
		
		/// <summary>
		/// Breaks take 35 px and triggers 25 px. The client width minus 20 is split evenly, by
		/// integer division, among the remaining items, placed left to right from x = 10. Example:
		/// width 420 with one break, one trigger and two other items gives iW = (400 - 60) / 2 =
		/// 170. With no such items, nothing is rebuilt and existing paths stay.
		/// </summary>
		public virtual void CalculateItemRegions()
		{
			int x  = 10;
			int y  = ClientRectangle.Bottom - 44;
			int h  = 13;
			int fw = 0;
			int w  = ClientRectangle.Width - 20;
			int z  = 0;

			foreach(SequenceItem item in m_SequenceList)
			{
				if (item.SequenceType == ESequenceType.eBreak)
					fw += m_nBreakLength;
				else if (item.SequenceType == ESequenceType.eTrigger)
					fw += m_nTriggerLength;
				else
					z++;
			}

			if (z > 0)
			{
				int iW = (w-fw)/z;
				int nCount = 0;

				foreach(SequenceItem item in m_SequenceList)
				{
					if (item.SequenceType == ESequenceType.eBreak)
						item.Width = m_nBreakLength;
					else if (item.SequenceType == ESequenceType.eTrigger)
						item.Width = m_nTriggerLength;
					else
						item.Width = iW;

					GraphicsPath path = new GraphicsPath();
					GraphicsPath overPath = new GraphicsPath();

					// The first segment has a flat left edge at x-1 and its tip 1 px past its
					// width.
					if (nCount == 0) // First Item
					{
						Point[] overPoints;
						{
							Point pt1 = new Point(x-1,y-1);
							Point pt2 = new Point(x+item.Width-6,y-1);
							Point pt3 = new Point(x+item.Width+1,y+h/2);
							Point pt4 = new Point(x+item.Width-6, y+h+1);
							Point pt5 = new Point(x-1, y+h+1);

							overPoints	  = new Point[] {pt1, pt2, pt3, pt4, pt5};	
						}

						Point[] points;
						{
							Point pt1 = new Point(x-1,y);
							Point pt2 = new Point(x+item.Width-6,y);
							Point pt3 = new Point(x+item.Width+1,y+h/2);
							Point pt4 = new Point(x+item.Width-6, y+h);
							Point pt5 = new Point(x-1, y+h);

							points	  = new Point[] {pt1, pt2, pt3, pt4, pt5};	
						}

						overPath.AddPolygon(overPoints);
						path.AddPolygon(points);

					}
					else if (nCount == m_SequenceList.Count-1) // Last item
					{
						Point[] overPoints;
						{
							Point pt1 = new Point(x-6,y-1);
							Point pt2 = new Point(x+item.Width-6,y-1);
							Point pt3 = new Point(x+item.Width,y+h/2);
							Point pt4 = new Point(x+item.Width-6, y+h+1);
							Point pt5 = new Point(x-6, y+h+1);
							Point pt6 = new Point(x, y+h/2);
							overPoints	  = new Point[] {pt1, pt2, pt3, pt4, pt5, pt6};	
						}

						Point[] points;
						{
							Point pt1 = new Point(x-6,y);
							Point pt2 = new Point(x+item.Width-6,y);
							Point pt3 = new Point(x+item.Width,y+h/2);
							Point pt4 = new Point(x+item.Width-6, y+h);
							Point pt5 = new Point(x-6, y+h);
							Point pt6 = new Point(x, y+h/2);
							points	  = new Point[] {pt1, pt2, pt3, pt4, pt5, pt6};	
						}

						overPath.AddPolygon(overPoints);
						path.AddPolygon(points);
					}
					else
					{
						Point[] overPoints;
						{
							Point pt1 = new Point(x-6,y-1);
							Point pt2 = new Point(x+item.Width-6,y-1);
							Point pt3 = new Point(x+item.Width, y+h/2);
							Point pt4 = new Point(x+item.Width-6, y+h+1);
							Point pt5 = new Point(x-6, y+h+1);
							Point pt6 = new Point(x, y+h/2);

							overPoints	  = new Point[] {pt1, pt2, pt3, pt4, pt5, pt6};	
						}

						Point[] points;
						{
							Point pt1 = new Point(x-6,y);
							Point pt2 = new Point(x+item.Width,y);
							Point pt3 = new Point(x+item.Width+6, y+h/2);
							Point pt4 = new Point(x+item.Width, y+h);
							Point pt5 = new Point(x-6, y+h);
							Point pt6 = new Point(x, y+h/2);

							points	  = new Point[] {pt1, pt2, pt3, pt4, pt5, pt6};	
						}

						overPath.AddPolygon(overPoints);
						path.AddPolygon(points);
					}

					// Hit-testing uses the normal path, not the enlarged hover path.
					Region r = new Region(path);

					item.Region = r;
					item.Path = path;
					item.MouseOverPath = overPath;

					x+=item.Width;
					nCount++;
				}
			}
		}

		/// <summary>
		/// Gray arrow-shaped backdrop 1 px larger than BarRect on each side, with its right tip at
		/// Right+1 and its shoulders 12 px before the right edge.
		/// </summary>
		private void DrawBackgroundBar(System.Drawing.Graphics g, Rectangle BarRect)
		{
			Point pt1 = new Point(BarRect.Left-1,BarRect.Top-1);
			Point pt2 = new Point(BarRect.Right-12,BarRect.Top-1);
			Point pt3 = new Point(BarRect.Right+1, BarRect.Top+BarRect.Height/2);
			Point pt4 = new Point(BarRect.Right-12, BarRect.Bottom+1);
			Point pt5 = new Point(BarRect.Left-1, BarRect.Bottom+1);

			PointF[] points	  = new PointF[] {pt1, pt2, pt3, pt4, pt5};	
			GraphicsPath path = new GraphicsPath();
			path.AddPolygon(points);

			g.FillPath(Brushes.Gray,path);
		}
		#endregion
		
		/// <summary>
		/// Returns the position of the last active item, counting all items except triggers, or -1
		/// when none is active. An active trigger gets the index of the next non-trigger item,
		/// because triggers do not advance the counter.
		/// </summary>
		private int GetSelectedIndex()
		{
			int nItem = -1;
			int nIndex = 0;
			foreach(SequenceItem sequenceItem in m_SequenceList)
			{
				if (sequenceItem.Active)
				{
					nItem = nIndex;
				}
				if (sequenceItem.SequenceType != ESequenceType.eTrigger)
					nIndex++;
			}
			return nItem;
		}
	}
}
