/*
 * Track bar that paints its range as three fixed colour bands: the first tenth, the part up to
 * eight tenths, and the rest. Over these bands it lays a translucent white band between the set
 * Value and a separately held ActualValue. Setting ActualValue passes the value through
 * Limiter.Limit with Minimum and Maximum, then invalidates the control and repaints it at once.
 * The four brushes live as long as the control and are disposed with it.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using VelmeTro.GUI ;
using RALVONOTools ;
using GUISubject;
using LASLife.GUI;

namespace LASLife.Configuration
{
	public class LaserTrackBar : RALVONOTrackBar
	{
		private Brush m_brBarNoiseRange = new SolidBrush(Color.FromArgb( 127, 128, 128 ));
		private Brush m_brBarWorkingRange = new SolidBrush(Color.FromArgb( 127, 168, 128 ));
		private Brush m_brBarUpperRange = new SolidBrush(Color.FromArgb( 200, 80, 80 ));
		private Brush m_brBarTrans = new SolidBrush(Color.FromArgb( 170, 255, 255, 255 ));
		private const double m_WorkingRangeBegin = 0.1;
		private const double m_WorkingRangeEnd = 0.8;

		private int m_ActualValue = 0;
		public int ActualValue
		{
			get{ return m_ActualValue; }
			set
			{ 
				m_ActualValue = RALVONOTools.Limiter<int>.Limit( value, Minimum, Maximum ); 
				Invalidate();
				Update();
			}
		}

		public LaserTrackBar()
		{

		}

		protected override void DrawRangeRect( Graphics g, Brush brush, Pen pen )
		{
			// Each band starts at the previous band's Right, shifted one pixel right of the
			// range's X. Each width is truncated to int on its own, so the three bands can end a
			// pixel or so short of the full range width.
			Rectangle r = new Rectangle( m_RectRange.X + 1, m_RectRange.Y, (int)(m_WorkingRangeBegin * (double)m_RectRange.Width), m_RectRange.Height );
			g.FillRectangle( m_brBarNoiseRange, r );
			r.X = r.Right;
			r.Width = (int)((m_WorkingRangeEnd - m_WorkingRangeBegin) * (double)m_RectRange.Width);
			g.FillRectangle( m_brBarWorkingRange, r );
			r.X = r.Right;
			r.Width = (int)((1.0 - m_WorkingRangeEnd) * (double)m_RectRange.Width);
			g.FillRectangle( m_brBarUpperRange, r );

			// Taking the smaller and larger of the two values keeps the band width non-negative,
			// whichever value is ahead. Example: Minimum 0, Maximum 100, range width 200, Value 30
			// and ActualValue 50 give begin 30 and end 50. That is an offset of 60 and a width of
			// 40 pixels.
			int begin = Math.Min( m_ActualValue, Value );
			int end = Math.Max( m_ActualValue, Value );
			g.FillRectangle( m_brBarTrans, m_RectRange.X + 1 + (int)( 
				( (float)begin / (float)( Maximum - Minimum) ) * (float)m_RectRange.Width ),
				m_RectRange.Y,
				(int)( ( (float)( end - begin ) / (float)( Maximum - Minimum ) ) * (float)m_RectRange.Width ), 
				m_RectRange.Height );
						
			g.DrawRectangle( Pens.Black, m_RectRange );
		}

		/// <summary>
		/// The base class is disposed first, then the four brushes, whatever the disposing flag is.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose ( disposing );
			m_brBarNoiseRange.Dispose();
			m_brBarWorkingRange.Dispose();
			m_brBarUpperRange.Dispose();
			m_brBarTrans.Dispose();
		}
	}
}
