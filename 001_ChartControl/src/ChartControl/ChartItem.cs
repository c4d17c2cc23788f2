/*
 * Base for chart items, holding world-space data points and their pixel counterparts; the data
 * starts as one origin point.
 */
using System.Drawing;

namespace ChartControl
{
	public class ChartItem : ChartGraphicsObjectBase
	{				
		protected PointF[] m_DataPoints = new PointF[] {new PointF(0,0)};
		protected PointF[] m_PixelDataPoints; 

		public ChartItem() : base()
		{
		}

#region Get/Set Methods
		public virtual bool ValidData
		{
			get 
			{
				// True only when the point array exists and holds at least one point.
				return (m_DataPoints!=null && m_DataPoints.GetLength(0)>0);
			}
		}
		#endregion
	}
}
