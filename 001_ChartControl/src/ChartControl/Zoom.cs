/*
 * ScrollData is an event-argument bag of drawing points, world ranges and scroll positions. Zoom
 * draws a gray rectangle outline from the four pixel corners that CreateRectPoints builds. The
 * same call converts those corners to world coordinates through the transform. Draw reads only the
 * pixel corners, so until CreateRectPoints runs it draws a polygon of four (0,0) points. SetPos1,
 * SetPos2 and Reset only store or clear the two positions.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ChartControl
{
	public class ScrollData : EventArgs
	{
		public float NewStartDrawingPoint;
		public float NewEndDrawingPoint;
		public double Length  ;		// Length of our virtual window
		public double InitialWorldMin   ;
		public double InitialWorldMax;
		public double VisibleWorldMin  ;
		public double VisibleWorldMax;
		public int HScrollPos;
		public int VScrollPos;    

		public ScrollData()
		{
		}
	};

	public class Zoom : ChartItem
	{
		private PointF m_pos1 = new PointF(0,0);
		private PointF m_pos2 = new PointF(0,0);
		Pen penLine;

		private Color m_BorderColor;		
		/// <summary>
		/// Separate from the base class flag; the Visible property below hides the inherited one.
		/// </summary>
		private bool m_bVisible = true;

		public Zoom() : base()
		{
			m_BorderColor = Color.Gray;
			penLine = new Pen(m_BorderColor,1);			
			m_pos1 = new PointF(0,0);
			m_pos2 = new PointF(0,0);
			m_DataPoints = new PointF[4];
			m_PixelDataPoints = new PointF[4];
		}


		public override void Draw(Graphics grfx)
		{
			if(m_bVisible)
			{
				grfx.DrawPolygon(penLine,m_PixelDataPoints);
			}
		}
		protected override void UpdateDrawingTools()
		{
			penLine = new Pen(BorderColor,1);
		}

		public override bool HasAutoScaleProperties()
		{
			return false;
		}

		public void SetPos1(PointF pos)
		{
			m_pos1 = pos;
		}

		public void SetPos2(PointF pos)
		{
			m_pos2 = pos;
		}

		public void Reset()
		{
			m_pos1 = new PointF(0,0);
			m_pos2 = new PointF(0,0);
		}
		public PointF Pos1
		{
			get
			{
				return m_pos1;
			}
		}

		public PointF Pos2
		{
			get
			{
				return m_pos2;
			}
		}

		public System.Drawing.Color BorderColor
		{
			get{return m_BorderColor;}
			set
			{
				if(value!=m_BorderColor)
				{
					m_BorderColor = value;
					UpdateDrawingTools();
				}
			}
		}

		private bool IsInitialized()
		{
			bool bRetVal = true;
			bRetVal &= ((m_pos1 != new Point(0,0)) &&
				(m_pos2 != new Point(0,0)));
			return bRetVal;
		}

		/// <summary>
		/// Orders the corners so the argument order does not matter: p1 (50,80) and p2 (10,20) give
		/// (10,20), (50,20), (50,80), (10,80). The internal world array is returned and reused;
		/// without a transform it keeps its previous contents.
		/// </summary>
		public PointF[] CreateRectPoints(PointF p1, PointF p2)
		{			
			float xmin = Math.Min(p1.X,p2.X);
			float xmax = Math.Max(p1.X,p2.X);
			float ymin = Math.Min(p1.Y,p2.Y);
			float ymax = Math.Max(p1.Y,p2.Y);
			float dx = xmax-xmin, dy = ymax-ymin;
			m_PixelDataPoints[0] = new PointF(xmin,ymin);
			m_PixelDataPoints[1] = new PointF(xmin+dx,ymin);
			m_PixelDataPoints[2] = new PointF(xmin+dx,ymin+dy);
			m_PixelDataPoints[3] = new PointF(xmin,ymin+dy);

			if(m_TheTransform != null)
			{
				int i =0;
				foreach(PointF p in this.m_PixelDataPoints)
				{
					m_DataPoints[i] = m_TheTransform.TransScreenToWorld(p);
					++i;
				}
			}			
			return this.m_DataPoints;
		}
		/// <summary>
		/// Declared with new, so setting Visible through a base-class reference changes the base
		/// flag, which Zoom's Draw never reads.
		/// </summary>
		public new bool Visible
		{
			set{m_bVisible = value;}
			get{return m_bVisible;}
		}
	}
	
}
