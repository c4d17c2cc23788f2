using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using TaldeVel;

namespace CommonDataStructures.ROIs
{
	/// <summary>
	/// represents a single ROI type, either point, line or rectangle.
	/// is a base class for all special rois
	/// </summary>
	public class SingleROI : ROI
	{
		
		#region Declarations

		/// <summary>
		/// points of the ROI, defining it´s various corners, also for line
		/// </summary>
		[LstCategory("ROI-Vertices"),LstDisplayName("Vertices"),LstDescription("ROI-Corners"),ImplementsCopy]
		public PointF[] m_Vertices = new PointF[]{new PointF(0,0)};
		
		/// <summary>
		/// indicates if the roi is closed or not
		/// </summary>
		[ImplementsCopy]
		public bool m_IsClosed = false;

		#endregion // Declarations

		#region Properties

		/// <summary>
		/// points of the ROI, defining it´s various corners, also for line
		/// </summary>
		public PointF[] Vertices
		{
			get
			{
				// A copy is returned, so editing the array does not move the ROI; assign it back
				// through the setter.
				return (PointF[])m_Vertices.Clone();
			}

			set
			{
				// Equals on arrays compares references, so passing in the very array held here is
				// skipped, while an equal copy is processed again.
				if(!m_Vertices.Equals(value))
				{                                         
					// The input is cloned so the caller cannot change the vertices without going
					// through this setter.
					m_Vertices=(PointF[])value.Clone();

					bool initial = true;

					//Initialize work bounds
					foreach(PointF P in m_Vertices)
					{
						// The first vertex seeds min and max; the rest only widen them. With an
						// empty array the bounds keep their previous values.
						if(initial)
						{
							m_InitialBounds.XBounds.Min = m_InitialBounds.XBounds.Max = P.X;
							m_InitialBounds.YBounds.Min = m_InitialBounds.YBounds.Max = P.Y;
							initial = false;
						}
						else
						{
							m_InitialBounds.CheckBounds(P);
						}
					}
               
					// Vertices are stored relative to the centre of their bounds, and the offset
					// moves into the translation. Example: (2,2) and (6,4) give bounds x 2..6, y
					// 2..4, centre (4,3), and stored vertices (-2,-1) and (2,1).
					PointF center = m_InitialBounds.Center;
               
					// Move translation by center
					Matrix m = new Matrix();
					// The centre is scaled and rotated before it is added, so the translation
					// stays in the same frame as the scaled and rotated vertices and the ROI does
					// not jump on screen.
					m.Scale(this.Transformation.Scaling.XScale,this.Transformation.Scaling.YScale,MatrixOrder.Append);
					m.Rotate(this.Transformation.Rotation,MatrixOrder.Append);
					PointF[] TransCenter = new PointF[1] {center};
					m.TransformPoints(TransCenter);
					m_Transformation.Translation.X += TransCenter[0].X;
					m_Transformation.Translation.Y += TransCenter[0].Y;
               
					for(int i=0; i<m_Vertices.GetLength(0); i++)
					{
						PointF p = m_Vertices[i];
						p.X = p.X - center.X;
						p.Y = p.Y - center.Y;
						m_Vertices[i] = p;
					}

					// The bounds are shifted by the same centre so they stay in the vertices'
					// local frame.
					m_InitialBounds.XBounds.Min -= center.X;
					m_InitialBounds.XBounds.Max -= center.X;
					m_InitialBounds.YBounds.Min -= center.Y;
					m_InitialBounds.YBounds.Max -= center.Y;

					OnRoiChanged();
				}
			}
		}

		/// <summary>
		/// transformed points of the ROI
		/// </summary>
		public PointF[] TransformedVertices
		{
			get
			{
				PointF[] trVert = (PointF[])m_Vertices.Clone();
				// The matrix combines this ROI's transformation with any parent transformation.
				Matrix m = ResultantTransformation.CreateMatrix();

				if(trVert.GetLength(0) > 0)
					m.TransformPoints(trVert);

				return trVert;
			}

		}

		/// <summary>
		/// indicates if the roi is closed or not
		/// </summary>
		public bool IsClosed
		{
			get
			{
				return m_IsClosed;
			}

			set
			{
				if(m_IsClosed!=value)
				{
					m_IsClosed = value;
					OnRoiChanged();	
				}
			}
		}

		/// <summary>
		///	default colour to use for annotations
		/// </summary>
		public static Color DefaultAnnotationColour = Color.Red;
		#endregion // Properties

		#region constructors

		/// <summary>
		/// standard constructor 
		/// </summary>
		public SingleROI():base()
		{
		}

		/// <summary>
		/// constructor with the most fundamental properties
		/// </summary>
		/// <param name="eRoiType">type of the roi, point, line or rectangle</param>
		/// <param name="eRoiAction">action for the roi, draw only, draw with value change or none (report only)</param>
		/// <param name="eRoiTransformType">type of transformaton to use, none, linear or scaled</param>
		public SingleROI(EROIType eRoiType,EROIAction eRoiAction,EROITransformationType eRoiTransformType)
			:base()
		{
			m_eRoiType = eRoiType;
			// The ROI counts as closed when any of the bits 8, 16 or 32 of the type value is set.
			IsClosed = !((((int)eRoiType)&56)==0);
			m_eRoiAction = eRoiAction;
			m_eTransformationType = eRoiTransformType;
		}
		#endregion // constructors
		/// <summary>
		/// creates a deep clone of this object, with all vertices and transformation copied to the copy
		/// </summary>
		/// <returns>the deep copy</returns>
		public override System.Object Clone()
		{
			SingleROI roi = new SingleROI(ROIType,ROIAction,ROITransformType);
			roi.ROIColor = ROIColor;
			// The transformation is set before the vertices, because the Vertices setter adds to
			// the translation it finds at that time.
			roi.Transformation = m_Transformation;
			roi.Vertices = (PointF[])Vertices.Clone();
			roi.Name = Name;
			return roi;
		}

		#region transformations

		/// <summary>
		///  get the bounds (physical coordinates of the rect that embeds it) of this roi after transformation 
		/// </summary>
		/// <param name="OuterTrans">a Transformation to apply to this transformation too, used to create ROI origins on a grid</param>
		/// <returns>a ROIBounds struct</returns>
		public override TaldeVel.ROIBounds GetBounds(TaldeVel.ROITransformation OuterTrans)
		{
			TaldeVel.ROIBounds bnd;

			//apply transformations
			TaldeVel.ROITransformation resultantTrans = Transformation.GetResultantTransformation(OuterTrans);
			Matrix m = resultantTrans.CreateMatrix();
			PointF[] transpoints = (PointF[])Vertices.Clone();

			m.TransformPoints(transpoints);

			//find bounds
			bnd = new TaldeVel.ROIBounds();

			//Initialize work bounds
			bool initial = true;
			// Seeds from the first transformed point; with no vertices the bounds stay at their
			// default values.
			foreach(PointF p in transpoints)
			{
				if(initial)
				{
					bnd.XBounds.Min = bnd.XBounds.Max = p.X;
					bnd.YBounds.Min = bnd.YBounds.Max = p.Y;
					initial = false;
				}
				else
				{
					bnd.CheckBounds(p);
				}
			}

			return bnd;
		}


		#endregion // transformations
	}
}
