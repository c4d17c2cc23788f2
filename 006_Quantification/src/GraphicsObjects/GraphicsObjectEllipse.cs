/*
 * Draws an ellipse-shaped ROI outline and hit-tests it against the mouse. Draw creates the pens,
 * then calls CalcPoints, which pushes the ROI's vertices, initial bounds and origin through the
 * ROI's resultant matrix and then the world-to-screen transformation. The screen points are cached
 * in shared fields. DrawBounds strokes those points and, when the object is selected and not
 * grouped, adds the bounding box, eight resize handles and a rotation handle. HitTest reads the
 * same cached points, so nothing can be hit until a draw has computed them.
 */
#region Using directives

using System;
using System.Drawing;
using System.Drawing.Drawing2D;

using TaldeVel;

using CommonDataStructures;

using VelmeTro.General;
using CommonDataStructures.ROIs;

using SoftwarePatterns;
#endregion


namespace Quantification.GraphicsObjects
{
	/// <summary>
	///   Class for handling ellipsis ROIs.
	/// </summary>
	public class GraphicsObjectEllipse : GraphicsObjectSingle
	{
		#region protected
		// Drawing objects
		protected Pen			PenLine;										/// Drawing the ROI line
		protected Pen			PenBorder;										/// Drawing the ROI border
		/// <summary>
		/// Screen-space outline of the ROI vertices, cleared and refilled by every CalcPoints and
		/// stroked by DrawBounds.
		/// </summary>
		protected GraphicsPath m_PathEllipsis;
		protected PointF[] m_EllipsisData;
		#endregion

		#region public
		/// <summary>
		///   Constructor.
		/// </summary>
		public GraphicsObjectEllipse(SingleROI roi)
			: base(roi)
		{
			// LineStyle is set here, but Draw assigns the outline pen's dash style itself;
			// LineStyleBorder is what the selection border pen uses.
			LineStyle = DashStyle.Solid;
			LineStyleBorder = DashStyle.Dot;

			m_PathEllipsis = new GraphicsPath();

			// Four screen corners of the bounding box, filled by CalcPoints, which writes one
			// entry per initial-bounds corner and so relies on there being four.
			m_BoundsRect = new PointF[4];
		}

		/// <summary>
		///   Calculate the screen points from the data points and generate the bounding box.
		/// </summary>
		/// <returns><b>TRUE</b> if the calculation has been done successfully otherwise <b>FALSE</b>.
		/// The returned value can be used as validation parameter.</returns>
		protected override bool CalcPoints()
		{
			if (m_ROI != null)
			{
				// Reset first so repeated draws do not pile polygons into the same path.
				m_PathEllipsis.Reset();
				PointF[] vertex = new PointF[4];

				// The world origin, pushed through the same matrix, gives the transformed rotation
				// center that later becomes m_CenterPoint.
				PointF[] RotationCenterPoints = new PointF[1];
				RotationCenterPoints[0] = new PointF(0, 0);
				m_RotationPoints = new PointF[1];
				ROITransformation rotationTransform;

				float rotation = 0;
				rotationTransform = m_ROI.ResultantTransformation;
				rotation = rotationTransform.Rotation;

				Matrix rotationMatrix;

				rotationMatrix = rotationTransform.CreateMatrix();
				// Cloning keeps TransformPoints, which overwrites the array it is given, from
				// writing into the arrays obtained from the ROI.
				PointF[] initialRect = (PointF[])((ROI)m_ROI).InitialBounds.BoundsRectPointArray.Clone();
				vertex = (PointF[])((SingleROI)m_ROI).Vertices.Clone();
				rotationMatrix.TransformPoints(initialRect);
				rotationMatrix.TransformPoints(vertex);
				rotationMatrix.TransformPoints(RotationCenterPoints);


				if (m_Transformation == null) return false;
				m_DataPoints = m_Transformation.TransWorldToScreen(vertex);


				// An empty vertex list leaves the path empty, so no outline is drawn but the
				// border and label still can be.
				if (m_DataPoints.GetLength(0) > 0) m_PathEllipsis.AddPolygon(m_DataPoints);


				// Twice the corner count: corners first, then one edge midpoint per corner.
				m_BorderPoints = new PointF[initialRect.GetLength(0) * 2];
				if (m_Transformation == null) return false;

				for (int i = 0; i < m_BorderPoints.GetLength(0); i++)
				{
					if (i < initialRect.GetLength(0))

						m_BoundsRect[i] = m_BorderPoints[i] = m_Transformation.TransWorldToScreen(initialRect[i]);
					else
					{

						// With four corners, i=4 gives index 0 (midpoint of corners 0 and 1), i=5
						// gives index 1 (corners 1 and 2) and i=6 gives index 2 (corners 2 and 3);
						// i=7 is clamped to index 2, and the next line then puts the midpoint of
						// corners 3 and 0 in the last slot.
						int index = Math.Min(i - initialRect.GetLength(0), (initialRect.GetLength(0) - 2));
						m_BorderPoints[i] = new PointF((m_BorderPoints[index].X + m_BorderPoints[index + 1].X) / 2, (m_BorderPoints[index].Y + m_BorderPoints[index + 1].Y) / 2);

						// Runs on every midpoint pass, but only the final write, where index+1 is
						// 3, survives.
						m_BorderPoints[m_BorderPoints.GetLength(0) - 1] = new PointF((m_BorderPoints[0].X + m_BorderPoints[index + 1].X) / 2, (m_BorderPoints[0].Y + m_BorderPoints[index + 1].Y) / 2);
					}
				}

				m_CenterPoint = m_Transformation.TransWorldToScreen(RotationCenterPoints[0]);

				float hht = (float)16;

				// Adding 360 after the modulo makes negative angles positive; a whole extra turn
				// leaves cosine and sine unchanged.
				rotation = (rotation % 360) + 360;
				rotation = (float)((rotation / 180) * Math.PI);

				// The rotation handle sits 16 pixels from border point 5, the midpoint of corners
				// 1 and 2, in the rotation direction: 0 degrees puts it 16 pixels along +X, and 90
				// degrees puts it 16 pixels along +Y.
				m_RotationPoints[0].X = m_BorderPoints[5].X + hht * (float)Math.Cos(rotation);
				m_RotationPoints[0].Y = m_BorderPoints[5].Y + hht * (float)Math.Sin(rotation);
				return true;
			}
			return false;
		}

		/// <summary>
		///   Create a array of points representing an ellipse with the current defined dimensions.
		/// </summary>
		/// <returns>The array of points representing the ellipse.</returns>
		public static PointF[] CreateEllipse(PointF Center, float width, float height)
		{

			int numberPoints = 100;
			PointF[] returnEllipsis = new PointF[numberPoints];
			for (int i = 0; i < numberPoints; i++)
			{
				// Dividing by numberPoints - 1 makes the last angle exactly 2π, so point 99
				// repeats point 0 and the outline closes; width and height are full extents,
				// halved to radii.
				double angle = i * 2 * Math.PI / (numberPoints - 1);
				returnEllipsis[i].X = Center.X + (width / 2) * (float)Math.Cos(angle);
				returnEllipsis[i].Y = Center.Y + (height / 2) * (float)Math.Sin(angle);
			}

			return returnEllipsis;
		}

		/// <summary>
		///   Draw the bounding box.
		/// </summary>
		/// <param name="g">The graphics object used for drawing.</param>
		protected override void DrawBounds(Graphics g)
		{
			LMSColor col = new LMSColor(true);
			// The outline is stroked whenever this is called, selected or not; PenLine must
			// already have been created by Draw.
			g.DrawPath(PenLine, m_PathEllipsis);
			// All handle paths are cleared first, so an unselected or grouped object leaves them
			// empty instead of keeping the previous draw's handles.
			m_PathTopLeftRect.Reset();
			m_PathTopRightRect.Reset();
			m_PathBottomRightRect.Reset();
			m_PathBottomLeftRect.Reset();
			m_PathMiddleRightRect.Reset();
			m_PathMiddleLeftRect.Reset();
			m_PathMiddleTopRect.Reset();
			m_PathMiddleBottomRect.Reset();
			m_PathRotationCircle.Reset();

			if (Selected && !Grouped)
			{
				g.DrawPolygon(this.PenBorder, m_BoundsRect);

				// Indices follow CalcPoints: 0-3 are corners, and 4-7 are the midpoints of edges
				// 0-1, 1-2, 2-3 and 3-0.
				if (m_BorderPoints.GetLength(0) == 8)
				{

					// Each handle is an 8x8 circle centred on its point (offset by 4), with
					// coordinates truncated to whole pixels.
					m_PathTopLeftRect.AddEllipse((int)m_BorderPoints[0].X - 4, (int)m_BorderPoints[0].Y - 4, 8, 8);
					m_PathTopRightRect.AddEllipse((int)m_BorderPoints[1].X - 4, (int)m_BorderPoints[1].Y - 4, 8, 8);
					m_PathBottomRightRect.AddEllipse((int)m_BorderPoints[2].X - 4, (int)m_BorderPoints[2].Y - 4, 8, 8);
					m_PathBottomLeftRect.AddEllipse((int)m_BorderPoints[3].X - 4, (int)m_BorderPoints[3].Y - 4, 8, 8);


					m_PathMiddleTopRect.AddEllipse((int)m_BorderPoints[4].X - 4, (int)m_BorderPoints[4].Y - 4, 8, 8);
					m_PathMiddleRightRect.AddEllipse((int)m_BorderPoints[5].X - 4, (int)m_BorderPoints[5].Y - 4, 8, 8);
					m_PathMiddleBottomRect.AddEllipse((int)m_BorderPoints[6].X - 4, (int)m_BorderPoints[6].Y - 4, 8, 8);
					m_PathMiddleLeftRect.AddEllipse((int)m_BorderPoints[7].X - 4, (int)m_BorderPoints[7].Y - 4, 8, 8);
					// The handle paths are built whatever EnableRotatation and EnableScaling are
					// set to; those flags decide only whether the handles are painted.
					m_PathRotationCircle.AddEllipse((int)m_RotationPoints[0].X - 5, (int)m_RotationPoints[0].Y - 5, 10, 10);

					if (EnableRotatation)
					{
						g.DrawLine(new Pen(Color.YellowGreen), m_BorderPoints[5], m_RotationPoints[0]);
						g.FillPath(new SolidBrush(Color.YellowGreen), m_PathRotationCircle);
						g.DrawPath(new Pen(col.GetBlack()), m_PathRotationCircle);
					}

					if (EnableScaling)
					{
						g.FillPath(new SolidBrush(ColorMarker), m_PathTopLeftRect);
						g.DrawPath(new Pen(col.GetBlack()), m_PathTopLeftRect);
						g.FillPath(new SolidBrush(ColorMarker), m_PathTopRightRect);
						g.DrawPath(new Pen(col.GetBlack()), m_PathTopRightRect);
						g.FillPath(new SolidBrush(ColorMarker), m_PathBottomRightRect);
						g.DrawPath(new Pen(col.GetBlack()), m_PathBottomRightRect);
						g.FillPath(new SolidBrush(ColorMarker), m_PathBottomLeftRect);
						g.DrawPath(new Pen(col.GetBlack()), m_PathBottomLeftRect);

						g.FillPath(new SolidBrush(ColorMarker), m_PathMiddleRightRect);
						g.DrawPath(new Pen(col.GetBlack()), m_PathMiddleRightRect);
						g.FillPath(new SolidBrush(ColorMarker), m_PathMiddleLeftRect);
						g.DrawPath(new Pen(col.GetBlack()), m_PathMiddleLeftRect);
						g.FillPath(new SolidBrush(ColorMarker), m_PathMiddleTopRect);
						g.DrawPath(new Pen(col.GetBlack()), m_PathMiddleTopRect);
						g.FillPath(new SolidBrush(ColorMarker), m_PathMiddleBottomRect);
						g.DrawPath(new Pen(col.GetBlack()), m_PathMiddleBottomRect);
					}


				}

			}

		}
		#endregion



		#region overridables
		/// <summary>
		///   Test if the object is at a specific mouse position.
		/// </summary>
		/// <param name="MousePos">The position the object is tested for.</param>
		/// <returns>Returns the own object if successful otherwise <b>NULL</b>.</returns>
		public override GraphicsObjectBase HitTest(PointF MousePos)
		{
			PointF Point1 = new PointF(0, 0);
			PointF Point2 = new PointF(0, 0);

			// Points are set only by CalcPoints during Draw, so an object that has never been
			// drawn cannot be hit.
			if (m_DataPoints == null) return null;

			//-- check if a line was hit
			if (this.ROI != null)
			{

				// Each consecutive vertex pair is tested as a segment, and the last vertex is
				// paired with the first so the closing edge counts too.
				for (int i = 0; i < m_DataPoints.GetLength(0); i++)
				{
					if (i < m_DataPoints.GetLength(0) - 1)
					{
						Point1 = (PointF)m_DataPoints[i];
						Point2 = (PointF)m_DataPoints[i + 1];
					}
					else
					{
						Point1 = (PointF)m_DataPoints[i];
						Point2 = (PointF)m_DataPoints[0];
					}
					if (HitTest(MousePos, Point1, Point2)) return this;
				}

			}
			//-- check the bounding box
			if (Selected)
			{
				// Bounding-box edges count as a hit only while the object is selected; the handles
				// themselves are not tested here.
				for (int i = 0; i < m_BoundsRect.GetLength(0); i++)
				{
					if (i < m_BoundsRect.GetLength(0) - 1)
					{
						Point1 = (PointF)m_BoundsRect[i];
						Point2 = (PointF)m_BoundsRect[i + 1];
					}
					else
					{
						Point1 = (PointF)m_BoundsRect[i];
						Point2 = (PointF)m_BoundsRect[0];
					}
					if (HitTest(MousePos, Point1, Point2)) return this;
				}
			}
			return null;
		}
		/// <summary>
		///   Redraws the object.
		/// </summary>
		/// <param name="g">The graphics object used for drawing.</param>
		public override void Draw(Graphics g)
		{
			try
			{
				// Set the color and width of the pen and create it.

				ColorLine = this.m_ROI.ROIColor;
				// Pens are rebuilt on every draw, so the outline always takes the ROI's current
				// color.
				PenLine = new Pen(ColorLine, LineWidth);
				if (m_ROI.Inverted && Grouped) PenLine.DashStyle = DashStyle.Dash;
				else PenLine.DashStyle = DashStyle.Solid;

				PenBorder = new Pen(ColorBorder, 1);
				PenBorder.DashStyle = LineStyleBorder;


				// If the points cannot be computed because there is no ROI or no transformation,
				// the outline and handles are skipped but the label is still drawn.
				if (CalcPoints())
				{
					//-- Draw also the surrounding rectangle
					DrawBounds(g);

				}
				DrawLabel(g);
			}
			catch (Exception ex)
			{
				// Any exception during drawing goes to the debug trace instead of escaping the
				// paint call.
				DebugTracer ErrorTrace = new DebugTracer();
				ErrorTrace.Write(ex);
				ErrorTrace.Trace();
			}
		}
		#endregion

	}
}
