/*
 * Plots an IGraph data series as a line inside a ChartControl chart area. Draw clips to the chart
 * area and gets screen points from CalcScreenPoints, which fetches only the visible x-range and
 * also yields pause indices and a count of points inside the area. DrawCurve cuts the curve at
 * those pauses and draws the pieces, mostly through DrawGraph, which merges points sharing a pixel
 * column into one vertical stroke. It adds point markers when few points are visible. GetBounds
 * reports the data extent, with the y range scaled by ViewFactorY.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

using TaldeVel;
using SoftwarePatterns;
using ChartControl;
using CommonDataStructures;

namespace Quantification
{
    internal class QuantifyLineGraph : ChartControl.LineGraph
	{
		#region Common member variables

		// Data model containing x and y datapoints to compute values for given INPUT.
        private CommonDataStructures.IGraph     m_Graph;
        /// <summary>
        /// Multiplier applied only to the y bounds in GetBounds; the plotted points are not scaled
        /// here.
        /// </summary>
        protected double                        m_ViewFactorY = 1.0D;
        /// <summary>
        /// Subtracted from each pause entry in DrawCurve before that entry is used as an index into
        /// the screen point array.
        /// </summary>
        protected long                          m_PauseOffset;

		#endregion


		#region Common construction

		/// <summary>
		/// Sets defaults only: linear axes, a green 2 px line, and square markers that start
		/// hidden. It also sets a limit of 40 visible points, at or below which DrawCurve shows
		/// markers anyway.
		/// </summary>
		public QuantifyLineGraph()
		{
			m_eXScaling = EScalingType.eNormal;
			m_eYScaling = EScalingType.eNormal;
			m_nCount = 0;

			// Color
			m_LineColor = System.Drawing.Color.Green;
			m_MarkerBoundsColor = System.Drawing.Color.Green;
			m_MarkerColor = m_LineColor;

			// Line
			m_LineWidth = 2f;
			m_LinePen = new Pen(m_LineColor, m_LineWidth);
			// Starts identical to m_LinePen. DrawGraph uses it for the vertical strokes of merged
			// same-column points and uses m_LinePen for connecting segments.
			m_LinePenWithSolidStyle = new Pen(m_LineColor, m_LineWidth);
			m_DataPen = new Pen(System.Drawing.Color.Black, 1f);
			m_FillerBrush = new SolidBrush(m_MarkerColor);

			// Point mark definitions
			m_bShowDataMarker = false;
			m_DataMarker = eDataPointMark.Square;

			// Setting ChartArea
			m_ChartArea = new RectangleF();

			// Setting maximum visible data points.
			m_nMaxVisibleDataPoints = 40;
			m_nCurrentVisiblePoints = 0;

			// Active datapoint display
			m_bMarkActivePoint = false;
			m_nActivePoint = 0;
			m_cMarkActiveColor = System.Drawing.Color.Black;

            m_DataPoints = new System.Drawing.PointF[1];
        }

        public double ViewFactorY
        {
            get { return this.m_ViewFactorY; }
            set { this.m_ViewFactorY = value; }
        }

		#endregion


		#region Initialization methods
		
		/// <summary>
		/// GraphConvert.GetBounds returns its out values in the order xMin, yMin, xMax, yMax.
		/// Example: y data from -1 to 4 with ViewFactorY 0.5 reports y bounds -0.5 to 2.
		/// </summary>
		public override XYZBounds GetBounds()
		{
			XYZBounds bounds = new XYZBounds();
            double xMin, xMax, yMin, yMax;

            CommonDataStructures.GraphConvert.GetBounds(out xMin, out yMin, out xMax, out yMax, m_Graph);

            bounds.XBounds.Min = (float)xMin;
			bounds.XBounds.Max = (float)xMax;
            bounds.YBounds.Min = (float)yMin * (float)this.m_ViewFactorY;
            bounds.YBounds.Max = (float)yMax * (float)this.m_ViewFactorY;

			return bounds;
		}

		#endregion
        

		#region Common drawing methods

		/// <summary>
		/// The surrounding catch discards every exception, so a failure ends this frame's drawing
		/// silently.
		/// </summary>
		public override void Draw(System.Drawing.Graphics grfx)
		{
			try
			{
				if(m_TheTransform == null)
				{
					return;
				}

                // Reset clipping region to chart area.
                m_ChartArea = m_TheTransform.ChartArea;
                // Replace discards any earlier clip so the curve stays inside the chart area;
                // ResetClip below removes it again.
                grfx.SetClip(m_ChartArea, CombineMode.Replace);

				// Order matters: CalcScreenPoints refreshes m_Pauses and m_nCurrentVisiblePoints,
				// which DrawCurve reads right after.
				if(this.ValidData)
				{
                    if(m_Graph is DataContainerGraph)
                    {
                        DMImage image = (m_Graph as DataContainerGraph).Image as DMImage;
                        // Skips drawing when the series reads from a DMImage that has already been
                        // disposed.
                        if(image != null && image.IsDisposed)
                        {
                            return;
                        }
                    }
					
                    // Calc visible screen data.
					m_PixelDataPoints = CalcScreenPoints();
					
					HiResTimer tmr = new HiResTimer();

                    // Draw curve.
					DrawCurve(grfx, m_PixelDataPoints);

					tmr.CurrentTime();
				}
				
				// Ensure to reset clipping region.
				grfx.ResetClip();
			}
			catch
			{
                // ignore this exception
			}
		}

        /// <summary>
        /// When true, DrawCurve draws raw polylines with DrawLines instead of the column-merging
        /// DrawGraph.
        /// </summary>
        private static bool bDebugJN=false;

        /// <summary>
        /// Walks the points in order and collapses each run of consecutive points whose X truncates
        /// to the same pixel column into one vertical stroke from the run's lowest to highest Y.
        /// Other neighbours get a segment starting at the run's last point. Trace: (10.2,5),
        /// (10.8,9), (10.5,3), (11.1,4) gives a stroke at x 10 from y 3 to 9, then a segment
        /// (10,3)-(11,4). PA needs at least one point.
        /// </summary>
        private void DrawGraph(System.Drawing.Graphics grfx, PointF[] PA)
        {
            int i = 1;
            PointF LastPoint = PA[0];
            bool line = false;
            float y1 = 0, y2 = 0;
            float x1 = 0;
            for (; i < PA.Length; i++)
            {
                PointF Point = PA[i];
                if ((int)Point.X == (int)LastPoint.X) 
                {
                    if (!line) 
                    {
                        y1 = y2 = LastPoint.Y;
                        x1 = LastPoint.X;
                    }
                    line = true;
                    if (y1 > Point.Y) 
                        y1 = Point.Y;
                    if (y2 < Point.Y) 
                        y2 = Point.Y;
                }
                else {
                    if (line) 
                    {
                        grfx.DrawLine(m_LinePenWithSolidStyle ,(int)x1, (int)y1, (int)x1, (int)y2);
                        line = false;
                    }
                    grfx.DrawLine(m_LinePen ,(int)LastPoint.X, (int)LastPoint.Y, (int)Point.X, (int)Point.Y); 
                }
                LastPoint = Point;
            }
            // Flushes a run that reaches the final point, since the loop closes runs only when the
            // column changes.
            if (line) 
            {
                grfx.DrawLine(m_LinePenWithSolidStyle , (int)x1, (int)y1, (int)x1, (int)y2);
                line = false;
            }
        }

        /// <summary>
        /// Empty input draws nothing. A single point becomes a 1 px vertical tick so it stays
        /// visible.
        /// </summary>
        protected override void DrawCurve(System.Drawing.Graphics grfx, PointF[] XYData)
		{
			try
			{
			RectangleF bounds = this.m_TheTransform.ChartArea;
			RectangleF rectf = new RectangleF(bounds.X, bounds.Y, bounds.Width, bounds.Height);

			{
                int len = XYData.GetLength(0);

                if(len < 1)
                {
                    return;
                }

                if(len == 1)
                {
                    grfx.DrawLine(m_LinePen, XYData[0], new PointF(XYData[0].X,XYData[0].Y+1.0f));
                }
                else
                {
                    // Each pause entry, minus m_PauseOffset, is the last index of a segment, and
                    // the points after the last pause form the final segment. Trace with 10 points
                    // and pauses {3, 6}: segments 0-3, 4-6 and 7-9, with no line between 3 and 4
                    // or between 6 and 7.
                    if (this.Pauses.Length > 0)
                    {
                        // Draw every segment between pauses separately, leaving a gap at each pause.
                        uint offset = 0;
                        int i = 0;
                        while (i < len)
                        {
                            uint pauseEnd = (uint)len - 1;
                            if (offset < this.m_Pauses.Length)
                            {
                                pauseEnd = m_Pauses[offset] - (uint)m_PauseOffset;
                            }
                            // Clamps to the last point; an entry smaller than m_PauseOffset wraps
                            // around in unsigned arithmetic and is clamped here as well.
                            if (pauseEnd >= (uint)len)
                            {
                                pauseEnd = (uint)len - 1;
                            }

                            // An entry that does not reach i, such as a repeated or descending
                            // one, yields no segment. offset still advances, and once entries run
                            // out, the rest becomes one segment, so the loop ends.
                            if (pauseEnd >= i)
                            {
                                PointF[] xyData1 = new PointF[pauseEnd - i + 1];
                                int j = 0;
                                for (int k = i; k <= pauseEnd; k++)
                                {
                                    xyData1[j] = XYData[k];
                                    j++;
                                }

                                i = (int)pauseEnd + 1;
                                if (xyData1.Length == 0)
                                {
                                    continue;
                                }
                                if (xyData1.Length == 1)
                                {
                                    grfx.DrawLine(m_LinePen, xyData1[0], new PointF(xyData1[0].X, xyData1[0].Y + 1.0f));
                                }
                                else if (bDebugJN)
                                {
                                    grfx.DrawLines(m_LinePen, xyData1);
                                }
                                else
                                {
                                    DrawGraph(grfx, xyData1);
                                }
                            }
                            offset++;
                        }
                    }
                    else if (XYData[len - 1].X >= 0.0F)
                    {
                        // check if graph x-range is in window x-range
                        if (XYData[0].X < grfx.VisibleClipBounds.Right)
                        {
                            // Reached only without pauses, and only when the last point is not
                            // left of x = 0 and the first point starts before the visible right
                            // edge.
                            if (bDebugJN)
                            {
                                grfx.DrawLines(m_LinePen, XYData);
                            }
                            else
                            {
                                // Draw lines from left to the right to avoid missing some points.
                                DrawGraph( grfx, XYData );
                            }
                        }
                    }
                }
			}
				
			// Markers appear when switched on, or when at most m_nMaxVisibleDataPoints (40 by
			// default) points fell inside the chart area. So zooming in to 30 visible points shows
			// them even with m_bShowDataMarker false.
			if(m_bShowDataMarker || m_nCurrentVisiblePoints <= m_nMaxVisibleDataPoints)
			{
				if(XYData[XYData.Length - 1].X >= 0.0F)
				{
					// check if graph x-range is in window x-range
					if(XYData[0].X < grfx.VisibleClipBounds.Right)
					{
						DrawMarkers(grfx, XYData);
					}   
				}
			}
			}
			catch(Exception exc)
			{
				DebugTracer tracer = new DebugTracer();
				tracer.Write(exc);
				tracer.Trace();
			}
            finally
            {
                // Runs even after an exception. i steps by two, so only the even-indexed entries
                // 0, 2, 4 and so on of m_PixelDataPoints are set to (0,0). When called from Draw,
                // XYData is that same array.
                for (int i = 0; i < m_PixelDataPoints.GetLength(0); i++, i++)
                {
                    PointF xy = new PointF(0, 0);
                    this.m_PixelDataPoints[i] = xy;
                }          
            }
		}

		// Drawing markers on the ChartArea.
        protected override void DrawMarkers(System.Drawing.Graphics grfx, PointF[] XYData)
		{
			// Draws one marker per point in the m_DataMarker shape, centred on the point. When
			// m_bMarkActivePoint is set, it also draws a 16 px ring in m_cMarkActiveColor around
			// the point at index m_nActivePoint. This array is reused by both triangle cases.
			PointF[] vertices = new PointF[3];
			Pen p = new Pen(m_MarkerBoundsColor);

			for(int i = 0; i < XYData.GetLength(0); i ++)
			{
				switch(m_DataMarker) 
				{
					case eDataPointMark.Circle:
						grfx.DrawEllipse(p, (float)XYData[i].X-2.0F, (float)XYData[i].Y-2.0F, 4.0F,4.0F);
						break;
					case eDataPointMark.FilledCircle:
						grfx.FillEllipse(m_FillerBrush, (float)XYData[i].X-2.0F, (float)XYData[i].Y-2.0F, 4.0F, 4.0F);
						grfx.DrawEllipse(p, (float)XYData[i].X-2.0F, (float)XYData[i].Y-2.0F, 4.0F,4.0F);
						break;
					case eDataPointMark.Square:
                        // Only draw non-negative coordinates to avoid numerical exceptions.
                        if(XYData[i].X >= 0 && XYData[i].Y >= 0)
                        {
                            grfx.DrawRectangle(p, (float)XYData[i].X-2.0F, (float)XYData[i].Y-2.0F, 4.0F,4.0F);
                        }
						break;
					case eDataPointMark.FilledSquare:
						grfx.FillRectangle(m_FillerBrush, (float)XYData[i].X-2.0F, (float)XYData[i].Y-2.0F, 4.0F, 4.0F);
						// The 5 px outline lies half a pixel outside the 4 px fill on each side.
						grfx.DrawRectangle(p, (float)XYData[i].X-2.5F, (float)XYData[i].Y-2.5F, 5.0F,5.0F);
						break;
					case eDataPointMark.Cross:
						grfx.DrawLine(p, (float)XYData[i].X-2.5F, (float)XYData[i].Y-2.5F, (float)XYData[i].X+2.5F, (float)XYData[i].Y+2.5F);
						grfx.DrawLine(p, (float)XYData[i].X-2.5F, (float)XYData[i].Y+2.5F, (float)XYData[i].X+2.5F, (float)XYData[i].Y-2.5F);
						break;
					case eDataPointMark.Triangle:
						// Triangle apex sits 3 px above the point and the base 3 px below, 6 px
						// wide.
						vertices[0].X = ( float ) XYData[i].X;
						vertices[0].Y = ( float ) XYData[i].Y - 3;
						vertices[1].X = ( float ) XYData[i].X - 3.0F;
						vertices[1].Y = ( float ) XYData[i].Y + 3.0F;
						vertices[2].X = ( float ) XYData[i].X + 3.0F;
						vertices[2].Y = ( float ) XYData[i].Y + 3.0F;
						grfx.DrawPolygon(p, vertices);
						break;
					case eDataPointMark.FilledTriangle:
						vertices[0].X = ( float ) XYData[i].X;
						vertices[0].Y = ( float ) XYData[i].Y - 3;
						vertices[1].X = ( float ) XYData[i].X - 3.0F;
						vertices[1].Y = ( float ) XYData[i].Y + 3.0F;
						vertices[2].X = ( float ) XYData[i].X + 3.0F;
						vertices[2].Y = ( float ) XYData[i].Y + 3.0F;
						grfx.FillPolygon(m_FillerBrush, vertices, System.Drawing.Drawing2D.FillMode.Winding);
						grfx.DrawPolygon(p, vertices);
						break;
				}

				// Mark active point.
				if(m_bMarkActivePoint && m_nActivePoint == i)
				{
					Pen p2 = new Pen(m_cMarkActiveColor, 3f);
					grfx.DrawEllipse(p2, (float)XYData[i].X-8.0F, (float)XYData[i].Y-8.0F, 16.0F,16.0F);
				}
			}
		}

		/// <summary>
		/// Converts the chart area's left and right pixel edges back to world x, linear or
		/// logarithmic to match XScaling. GetValueRange then gets the data in that range and the
		/// area width in pixels, and the same call fills m_Pauses. Returns null without a transform
		/// and an empty array when there is no data.
		/// </summary>
		public override PointF[] CalcScreenPoints()
		{
			m_nCurrentVisiblePoints = 0;

            if(m_TheTransform == null)
            {
                return null;
            }

			double lowXValue = 0.0;
            double highXValue = 0.0;
			if(base.XScaling == ChartControl.EScalingType.eNormal)
			{
				lowXValue = m_TheTransform.TransScreenToWorld_X(m_TheTransform.ChartArea.Left);
				highXValue = m_TheTransform.TransScreenToWorld_X(m_TheTransform.ChartArea.Right);
			}
			else
			{
				lowXValue = m_TheTransform.TransLogScreenToWorld_X(m_TheTransform.ChartArea.Left);
				highXValue = m_TheTransform.TransLogScreenToWorld_X(m_TheTransform.ChartArea.Right);
			}

			HiResTimer tmr = new HiResTimer();
			PointF[] tmpData = CommonDataStructures.GraphConvert.GetValueRange(lowXValue, highXValue, true, this.m_Graph, (int) m_TheTransform.ChartArea.Width, out m_Pauses);

			if(tmpData == null)
			{
				return new PointF[0];
			}

			tmr.CurrentTime();
			tmr.Start();

            // Transform World pointarray to Screen pointarray.
			PointF[] pt = null;
			if(base.XScaling == ChartControl.EScalingType.eNormal)
			{
				pt = m_TheTransform.TransWorldToScreen(tmpData);
			}
			else if(base.XScaling == ChartControl.EScalingType.eLog)
			{
				pt = m_TheTransform.TransLogWorldToScreen(tmpData);
			}

			tmr.CurrentTime();
			tmr.Start();

            // Count visible points
			for(int i = 0; i < pt.Length; i++)
			{
				// Counts points inside m_ChartArea with inclusive edges. Draw refreshes
				// m_ChartArea from the transform just before calling this, and DrawCurve compares
				// the count with m_nMaxVisibleDataPoints.
				bool bWithinChartArea = true;
				PointF ptScreen = pt[i];
				bWithinChartArea = bWithinChartArea && (m_ChartArea.Left <= ptScreen.X && m_ChartArea.Right >= ptScreen.X);
				bWithinChartArea = bWithinChartArea && (m_ChartArea.Bottom >= ptScreen.Y && m_ChartArea.Top <= ptScreen.Y);

				if(bWithinChartArea)
                {
					m_nCurrentVisiblePoints++;
                }
			}

			tmr.CurrentTime();
                       
            return pt;
        }

        public IGraph Graph
        {
            get { return this.m_Graph; }
            set { m_Graph = value; }
        }

        /// <summary>
        /// Holds the pause indices from the latest CalcScreenPoints call, before m_PauseOffset is
        /// subtracted.
        /// </summary>
        public override uint[] Pauses
        {
            get { return m_Pauses; }
            set { m_Pauses = value; }
        }

		#endregion
	}
}
