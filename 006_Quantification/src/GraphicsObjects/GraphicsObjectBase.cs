/*
 * Serves as the abstract base for an on-screen object that draws an ROI and lets the user grab it
 * with the mouse. The constructor reads the ROI's allowed transformations, registers an observer
 * on the ROI's subject entry and creates empty handle paths, which a derived class fills when it
 * implements CalcPoints and HitTest. For a mouse position, CheckTransformType tests the corner and
 * edge handles, then the rotation circle, the vertex markers and finally the body, and records the
 * grabbed point in SelectedPoint. Draw rebuilds and paints the vertex markers only while
 * ShowDataPoints and Selected are both set, and Dispose releases the observer.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using TaldeVel;
using CommonDataStructures;
using CommonDataStructures.ROIs;
using SoftwarePatterns;

namespace Quantification.GraphicsObjects
{
	/// <summary>
	/// Summary description for GraphicsObject.
	/// </summary>
	public abstract class GraphicsObjectBase : IDisposable
	{
		#region PublicMembers:

		/// <summary>
		/// Handle areas for scaling, hit-tested by CheckTransformType; each is paired with the
		/// border point at the same position: corners at indices 0 to 3 (top-left, top-right,
		/// bottom-right, bottom-left) and edge middles at 4 to 7 (top, right, bottom, left).
		/// </summary>
		public System.Drawing.Drawing2D.GraphicsPath m_PathTopLeftRect;
		public System.Drawing.Drawing2D.GraphicsPath m_PathTopRightRect;
		public System.Drawing.Drawing2D.GraphicsPath m_PathBottomRightRect;
		public System.Drawing.Drawing2D.GraphicsPath m_PathBottomLeftRect;
		public System.Drawing.Drawing2D.GraphicsPath m_PathMiddleRightRect;
		public System.Drawing.Drawing2D.GraphicsPath m_PathMiddleLeftRect;
		public System.Drawing.Drawing2D.GraphicsPath m_PathMiddleTopRect;
		public System.Drawing.Drawing2D.GraphicsPath m_PathMiddleBottomRect;
		protected System.Drawing.Drawing2D.GraphicsPath m_PathRotationCircle;

		protected System.Drawing.PointF[] m_BorderPoints;
		protected System.Drawing.PointF[] m_RotationPoints;
		protected System.Drawing.PointF m_CenterPoint;
		protected System.Drawing.PointF[] m_DataPoints;
		/// <summary>
		/// Corner points of the bounding box; GetRenderRectangle reads index 0 as the top-left and
		/// index 2 as the opposite corner.
		/// </summary>
		protected System.Drawing.PointF[] m_BoundsRect;
		/// <summary>
		/// Starts with one element so SelectedPoint can read and write element 0; a rotation hit
		/// replaces it with the rotation path's points.
		/// </summary>
		protected System.Drawing.PointF[] m_SelectedPoint;

		/// <summary>
		/// -1 means no vertex marker is selected; IsDataPointTouched sets it.
		/// </summary>
		protected int m_bSelectedIndex = -1;

		/// <summary>
		/// Largest distance, in the coordinates of the tested points, at which a mouse position
		/// still counts as on a segment in the line HitTest.
		/// </summary>
		protected float HitDist = 8.0F;
		protected GraphicsObjectBase m_Parent;

		protected bool m_bRotate;
		protected bool m_bTranslation;
		protected bool m_bScaling;
		protected bool m_bShowDataPoints;

        protected ArrayList m_DataMarkerList;

        protected RectangleF m_LabelRect;
        public ROITransformation OuterTransformation;
		protected EROITransformationType m_eEnabledTransformation = (EROITransformationType)0XFFFF;
    /// <summary>
    /// Vertex count above which no vertex markers are built.
    /// </summary>
    protected int nMaxPoints = 50;
		public Font FontLabelText
		{
			get { return m_LabelTextFont; }
			set { m_LabelTextFont = value; }
		}
		#endregion

		public Region ClientArea
		{
      get { return m_Region; }
			set { m_Region = value; }
		}


		public bool Visible
		{
      get { return m_bVisible; }
			set { m_bVisible = value; }
		}

    public virtual ScaleTransform Transformation
    {
			get { return m_Transformation; }
			set { m_Transformation = value; }
		}

		public ROI ROI
		{
			get { return m_ROI; }
		}

		protected virtual void DrawBounds(Graphics g)
		{
		}

		/// <summary>
		/// Disposes every marker path and empties the list, so markers are never drawn or
		/// hit-tested at stale positions.
		/// </summary>
		protected void DestroyDataMarkers()
		{
			foreach(GraphicsPath path in m_DataMarkerList)
			{
				path.Reset();
				path.Dispose();
			}
			m_DataMarkerList.Clear();
		}

        protected virtual void CreateDataPointsMarkers()
        {
            // Markers are built only for shapes with at most nMaxPoints vertices. For larger
            // shapes the old markers are freed and none are built.
			DestroyDataMarkers();//free the old markers
            if (m_DataPoints == null || m_DataPoints.GetLength(0) > nMaxPoints)
            {
                return;
            }

            GraphicsPath path;
            
            // Markers are added in the order of m_DataPoints, so a list index equals a vertex
            // index, which IsDataPointTouched relies on.
            foreach (PointF point in m_DataPoints)
            {
				path = new GraphicsPath();
				// Each marker is a 6 by 6 circle around the truncated point; for example (10.7,
				// 20.2) gives a box starting at (7, 17).
				path.AddEllipse((int)point.X-3, (int)point.Y-3, 6, 6);

				m_DataMarkerList.Add(path);
            }
		}

        /// <summary>
        /// Returns on the first marker that contains the point, copying its vertex into
        /// SelectedPoint and its index into m_bSelectedIndex. Markers exist only after
        /// CreateDataPointsMarkers has run, so with an empty list every call misses.
        /// </summary>
        protected bool IsDataPointTouched(PointF point)
        {
            int nIndex =  0;

            foreach (GraphicsPath path in m_DataMarkerList)
            {
                if (path.IsVisible(point))
                {
                    SelectedPoint = m_DataPoints[nIndex];
                    m_bSelectedIndex = nIndex;
                    return true;// found one
                }
                nIndex++;
            }


			m_bSelectedIndex = -1;
            return false;// no hit
        }
		
        protected void DrawDataMarkers(Graphics g)
        {
            foreach (GraphicsPath path in m_DataMarkerList)
				DrawMarker(g, path);
        }

        /// <summary>
        /// Fills the marker white and outlines it black; it is virtual so a derived object can
        /// change the look.
        /// </summary>
        protected virtual void DrawMarker(Graphics g, GraphicsPath path)
        {
			g.FillPath(new SolidBrush(Color.White), path);
            g.DrawPath(new Pen(Color.Black), path);
		}


        /// <summary>
        /// Places a 100 by 15 label box whose top-left corner is the centre of the ROI's
        /// transformed bounds mapped to screen: X is the middle of bounds points 0 and 1, and Y the
        /// middle of points 1 and 2. The box is stored even for a grouped object, but only an
        /// ungrouped one draws the name. Any exception during transformation or drawing is
        /// swallowed, so a label problem never stops painting.
        /// </summary>
        protected virtual void DrawLabel(Graphics g)
        {
            if (ROI != null && m_Transformation != null)
            {
                try
                {
                    SizeF size = new SizeF(100.0F, 15.0F);
                    PointF startPoint = new PointF(0.0F, 0.0F);

                    ROIBounds boundsROI = ROI.TransformedBounds;
                    PointF[] boundsPoints = m_Transformation.TransWorldToScreen(boundsROI.BoundsRectPointArray);
                    PointF middlePoint = new PointF((boundsPoints[0].X + boundsPoints[1].X) / 2, (boundsPoints[1].Y + boundsPoints[2].Y) / 2);

                    m_LabelRect = new RectangleF(middlePoint, size);

                    if (!m_bGrouped)
                    {
                        g.DrawString(ROI.Name, FontLabelText, new SolidBrush(m_ROI.ROIColor), m_LabelRect);
                    }
                }
                catch
                {
                }
                
            }

        }


		/// <summary>
		/// Markers are rebuilt from m_DataPoints on each draw of a selected object, so they follow
		/// the current vertices. An unselected object keeps its previous markers, and turning
		/// ShowDataPoints off frees them.
		/// </summary>
		public virtual void Draw(Graphics g)
		{
			if (ShowDataPoints)
			{
				if (Selected == true)
				{
                    CreateDataPointsMarkers();
                    DrawDataMarkers(g);
				}
			}
			else
			{
				DestroyDataMarkers();
			}
		}

		/// <summary>
		/// Refreshes the enable flags and the Grouped state from the ROI on each call, then returns
		/// None for a grouped object without testing anything. Otherwise the tests run in a fixed
		/// order of priority: corners, edge middles, rotation circle, vertex markers and body. A
		/// position over both a handle and the body therefore resolves to the handle.
		/// </summary>
		public EnumTransformType CheckTransformType(PointF point)
		{
			EnumTransformType eTransformType = EnumTransformType.None;

			bool bScale = (m_ROI.ROITransformType & EROITransformationType.eROIScaling) != 0;
			bool bRotate = (m_ROI.ROITransformType & EROITransformationType.eROIRotation) != 0;
			bool bTranslate = (m_ROI.ROITransformType & EROITransformationType.eROITranslation) != 0;

			EnableRotatation = bRotate;
			EnableScaling = bScale;
			EnableTranslation = bTranslate;
            if (m_ROI.ParentIsComposite == true) Grouped = true;
            else Grouped = false;

            if (Grouped) return eTransformType;

			if (m_PathTopLeftRect.IsVisible(point) && bScale == true)
			{
				eTransformType = EnumTransformType.ScaleTopLeftXY;
				SelectedPoint = m_BorderPoints[0];
			}
			else if(m_PathTopRightRect.IsVisible(point) && bScale == true)
			{
				eTransformType = EnumTransformType.ScaleTopRightXY;
				SelectedPoint = m_BorderPoints[1];
			}
            else if (m_PathBottomRightRect.IsVisible(point) && bScale == true)
			{
				eTransformType = EnumTransformType.ScaleBottomRightXY;
				SelectedPoint = m_BorderPoints[2];

			}
            else if (m_PathBottomLeftRect.IsVisible(point) && bScale == true)
			{
				eTransformType = EnumTransformType.ScaleBottomLeftXY;
				SelectedPoint = m_BorderPoints[3];
			}
			else if (m_PathMiddleTopRect.IsVisible(point) && bScale == true)
			{
				eTransformType = EnumTransformType.ScaleTopY;
				SelectedPoint = m_BorderPoints[4];
			}

			else if (m_PathMiddleRightRect.IsVisible(point) && bScale == true)
			{
				eTransformType = EnumTransformType.ScaleRightX;
				SelectedPoint = m_BorderPoints[5];
			}
			else if (m_PathMiddleBottomRect.IsVisible(point) && bScale == true)
			{
				eTransformType = EnumTransformType.ScaleBottomY;
				SelectedPoint = m_BorderPoints[6];
			}
			else if (m_PathMiddleLeftRect.IsVisible(point) && bScale == true)
			{
				eTransformType = EnumTransformType.ScaleLeftX;
				SelectedPoint = m_BorderPoints[7];
			}
			else if (m_PathRotationCircle.IsVisible(point) && bRotate == true)
			{
				eTransformType = EnumTransformType.Rotate;
				// The rotation path's whole point array replaces the one-element selection, so
				// SelectedPoint then reports the path's first point.
				m_SelectedPoint = m_PathRotationCircle.PathData.Points;
			}
			else if (IsDataPointTouched(point) && bTranslate == true)
			{
				eTransformType = EnumTransformType.TranslateDataPoints;
			}
			else if (HitTest(point) != null && bTranslate == true)
			{
				eTransformType = EnumTransformType.Translation;
			}
			else
			{
				eTransformType = EnumTransformType.None;
			}
			return eTransformType;
		}

        //LineTest, checks if the x,y position close to the line
        protected bool HitTest(PointF MousePos, PointF pvLine1, PointF pvLine2)
        {
            bool bResult = false;
            float lambda,vlength,y;
            lambda = y = vlength = 0.0f;

            PointF nStartVector = new PointF(0.0f, 0.0f);
            PointF nEndVector = new PointF(0.0f, 0.0f);

			// Endpoints are ordered by X so the bounding check below can use start minus HitDist
			// and end plus HitDist.
			if (pvLine1.X > pvLine2.X)
			{
                nStartVector = new PointF(pvLine2.X, pvLine2.Y);
                nEndVector = new PointF(pvLine1.X, pvLine1.Y);
            }
            else
            {
                nStartVector = new PointF(pvLine1.X, pvLine1.Y);
                nEndVector = new PointF(pvLine2.X, pvLine2.Y);
			}

            // Positions outside the segment's bounding box, widened by HitDist on each side, are
            // rejected before any vector maths.
            if (MousePos.X < nStartVector.X - (this.HitDist) || MousePos.X > (nEndVector.X + (this.HitDist)))
				return false;

            if (MousePos.Y > pvLine1.Y + (this.HitDist) && MousePos.Y > pvLine2.Y + (this.HitDist))
                return false;
            if (MousePos.Y < pvLine1.Y - (this.HitDist) && MousePos.Y < pvLine2.Y - (this.HitDist))
                return false;

            PointF nLineVector = new PointF(nEndVector.X - nStartVector.X, nEndVector.Y - nStartVector.Y);
            PointF nPointVector = new PointF(MousePos.X - nStartVector.X, MousePos.Y - nStartVector.Y);

            // y is the signed perpendicular distance and lambda the length of the projection onto
            // the line; a hit needs |y| <= HitDist and a projection no longer than the segment.
            // For the line (0,0)-(10,0) and mouse (5,3): y = -30 / 10 = -3 and lambda = 50 / 10 =
            // 5, so with HitDist 8 it hits.
            y = this.CalcLinePointDistance(nPointVector, nLineVector);
            vlength = this.Calc2DVectorLength(nLineVector);

            lambda = this.CalcScalarProduct(nPointVector, nLineVector) / vlength;
            lambda = (float)Math.Abs(lambda);

            if (vlength >= lambda)
                bResult |= (y >= -(this.HitDist)) && (y <= (this.HitDist));

            return bResult;
        }

		public float Calc2DVectorLength(PointF vector)
        {
            float result = 0.0f;

            result = (float)Math.Sqrt(Math.Pow(vector.X, 2) + Math.Pow(vector.Y, 2));

            return result;
        }

        public float  CalcScalarProduct(PointF vector1, PointF vector2)
        {
            float result = 0.0f;

            result = vector1.X * vector2.X + vector1.Y * vector2.Y;

            return result;
        }

        public float Calc2DVectorProduct(PointF vector1, PointF vector2)
        {
            float result = 0.0f;

            result = vector1.X * vector2.Y - vector1.Y * vector2.X;

            return result;
        }

        /// <summary>
        /// Divides the cross product by the line length, which gives the signed distance of the
        /// point from the line through the origin along LineVector; the sign tells which side the
        /// point is on. For a zero-length line both this division and lambda's give NaN, so HitTest
        /// reports no hit.
        /// </summary>
        public float CalcLinePointDistance(PointF PointVector, PointF LineVector)
        {
            float result = 0.0f;
            float p1xp2 = this.Calc2DVectorProduct(PointVector, LineVector);
            float vector2Length = this.Calc2DVectorLength(LineVector);

            result = p1xp2 / vector2Length;
            return result;
        }

		/// <summary>
		/// Runs CalcPoints first so the rectangle matches the current state. Coordinates are
		/// truncated: for example, corners (10.6, 5.2) and (30.9, 25.0) give X 10, Y 5, width 20
		/// and height 19.
		/// </summary>
		public Rectangle GetRenderRectangle()
		{
			CalcPoints();

			Rectangle rect = new Rectangle();

            rect.X = (int)m_BoundsRect[0].X;
            rect.Y = (int)m_BoundsRect[0].Y;
            rect.Width = (int)(m_BoundsRect[2].X - m_BoundsRect[0].X);
            rect.Height = (int)(m_BoundsRect[2].Y - m_BoundsRect[0].Y);
			return rect;
		}

		#region ContructionDestruction:

		/// <summary>
		/// Reads the ROI's subject entry and transformation flags, then registers m_BaseObserver on
		/// that entry so OnUpdateBaseObserver runs on its updates; a null roi throws at the first
		/// line.
		/// </summary>
		public GraphicsObjectBase(ROI roi)
		{
		    m_ROIEntry = roi.SubjectEntry;
            OuterTransformation.Reset();

			m_ROI = roi;
			m_ROI.Visible = roi.Visible;
			ShowDataPoints = true;

			bool bScale = (m_ROI.ROITransformType & EROITransformationType.eROIScaling) != 0;
			bool bRotate = (m_ROI.ROITransformType & EROITransformationType.eROIRotation) != 0;
			bool bTranslate = (m_ROI.ROITransformType & EROITransformationType.eROITranslation) != 0;

			EnableRotatation = bRotate;
			EnableScaling = bScale;
			EnableTranslation = bTranslate;

            m_BaseObserver = SubjectManager.CreateObserver("GraphicsObjectBase");
            m_BaseObserver.UpdateEvent += new ObserverUpdateHandler(OnUpdateBaseObserver);
            m_BaseObserver.Register(m_ROIEntry);

            m_PathTopLeftRect = new System.Drawing.Drawing2D.GraphicsPath();
            m_PathTopRightRect = new System.Drawing.Drawing2D.GraphicsPath();
            m_PathBottomRightRect = new System.Drawing.Drawing2D.GraphicsPath();
            m_PathBottomLeftRect = new System.Drawing.Drawing2D.GraphicsPath();
            m_PathMiddleRightRect = new System.Drawing.Drawing2D.GraphicsPath();
            m_PathMiddleLeftRect = new System.Drawing.Drawing2D.GraphicsPath();
            m_PathMiddleTopRect = new System.Drawing.Drawing2D.GraphicsPath();
            m_PathMiddleBottomRect = new System.Drawing.Drawing2D.GraphicsPath();
            m_PathRotationCircle = new System.Drawing.Drawing2D.GraphicsPath();
            m_PathRotationCircle = new System.Drawing.Drawing2D.GraphicsPath();
            m_DataMarkerList = new ArrayList();
            m_LabelRect = new RectangleF(0.0F, 0.0F, 0.0F, 0.0F);


            // One element, so the SelectedPoint setter has a slot to write into before any hit.
            m_SelectedPoint = new PointF[1];

            m_bGrouped = false;
            m_bSelected = false;

			m_LabelTextFont = new Font("Arial", 10f, FontStyle.Regular);
		}


		public bool ShowDataPoints
		{
			set{m_bShowDataPoints = value;}
			get{return m_bShowDataPoints;}
		}

		public virtual int SelectedIndex
		{
			get
			{
				return m_bSelectedIndex;
			}
		}

		protected bool m_bVisible = true;

		protected abstract bool CalcPoints();

		public abstract GraphicsObjectBase HitTest(PointF MousePos);

        protected virtual void OnUpdateBaseObserver(object sender, EventArgs e)
        {
            m_BaseObserver.HasEntryChanged(m_ROIEntry);
        }

		/// <summary>
		/// Detaches the handler before disposing the observer and then clears the field, so a
		/// second Dispose does nothing.
		/// </summary>
		public virtual void Dispose()
		{
            if (m_BaseObserver != null)
            {
                m_BaseObserver.UpdateEvent -= OnUpdateBaseObserver;
                m_BaseObserver.Dispose();
                m_BaseObserver = null;
            }
        }

		#endregion ContructionDestruction:

		#region Properties:

        public PointF[] DataPoints
		{
            get{return m_DataPoints; }
			set { m_DataPoints = value; }
		}

        public PointF CenterPoint
		{
			get{return m_CenterPoint;}
		}

		public GraphicsObjectBase Parent
		{
			get
			{
				if(m_Parent != null)
					return m_Parent;

				return null;
			}
			set
             {
                 if (m_Parent != value)
                    m_Parent = value;
             }
		}

		public bool Grouped
		{
			get { return m_bGrouped; }
			set { m_bGrouped = value; }
		}

		/// <summary>
		/// Reads and writes only element 0; with an empty array the setter does nothing and the
		/// getter returns (0, 0).
		/// </summary>
		public PointF SelectedPoint
		{
			set
			{
				if(m_SelectedPoint.GetLength(0) > 0)
					m_SelectedPoint[0] = value;
			}
			get
			{
				if(m_SelectedPoint.GetLength(0) > 0)
					return m_SelectedPoint[0];

                return new Point(0, 0);
			}
		}

		public bool Selected
		{
			set{m_bSelected = value;}
			get{return m_bSelected;}
		}

		public bool EnableRotatation
		{
			set{m_bRotate = value;}
			get{return m_bRotate;}
		}

		public bool EnableTranslation
		{
			set{m_bTranslation = value;}
			get{return m_bTranslation;}
		}

		public bool EnableScaling
		{
			set{m_bScaling = value;}
			get{return m_bScaling;}
		}

		#endregion Properties:

		#region Attributes:
		/// <summary>
		/// World-to-screen mapping used by DrawLabel; the label is skipped while it is null.
		/// </summary>
		protected CommonDataStructures.ScaleTransform m_Transformation;

		protected bool m_bSelected;
		protected bool m_bGrouped;
		protected Region m_Region;

        /// <summary>
        /// Subject entry of the displayed ROI, on which m_BaseObserver is registered.
        /// </summary>
        protected ITSubjectEntry<ObjectChangeDescription> m_ROIEntry;
        protected ROI m_ROI;
        protected IObserver m_BaseObserver;
        
        protected Font m_LabelTextFont;

		#endregion Attributes:

	}
}
