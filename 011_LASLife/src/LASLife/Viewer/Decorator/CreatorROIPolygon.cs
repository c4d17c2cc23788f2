/*
 * Lets the user draw a polygon ROI in screen coordinates. Dragging with the left button records
 * vertices, and a rubber-band line follows the cursor. A double click converts the vertices to
 * world coordinates and stores them as a polygon in the associated ROI set. m_bStartedDrawing
 * marks a polygon in progress, from the first left press until the double click. Finishing also
 * switches the ROI mode to edit, increments the annotation counter and runs SubjectManager.Update.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using CommonDataStructures;
using SoftwarePatterns;

using CommonDataStructures.ROIs;

using TaldeVel;
using LASLife.Viewer;

namespace LASLife.Viewer.Decorator
{
	/// <summary>
	/// Creator decorator that lets the user draw a polygon ROI.
	/// </summary>
	public class CreatorROIPolygon : BCreator
	{
		#region variable members
		/// <summary>
		/// Screen-space vertices in the order they were recorded; they are converted to world
		/// points only when the polygon is finished.
		/// </summary>
		private ArrayList m_ROIPointList = new ArrayList();
		/// <summary>
		/// First vertex of the current polygon; it is reset to (0,0) after finishing.
		/// </summary>
		private PointF m_First;
		/// <summary>
		/// Cursor position used as the end of the rubber-band segment drawn from the last vertex.
		/// </summary>
		private PointF m_Current;
		private Boolean m_bStartedDrawing;
		private SingleROI m_NewROI;
		#endregion	//	#region variable members

		#region construction and destruction
		/// <summary>
		/// Contructor
		/// </summary>
		public CreatorROIPolygon( Control associatedControl, 
								  ScaleTransform WorldTransformation,
								  ulong AssociatedROISetID,
									ITSubjectEntry<EViewerROIMode>	CurrentROIAction) : 
			base(associatedControl, WorldTransformation, AssociatedROISetID, CurrentROIAction)
		{

			m_First = new PointF(0F,0F);
		}

		#endregion	//	#region construction and destruction as a class member implementation

		#region	interface IDecorator implementation
		/// <summary>
		/// Handler for OnMouseDown event
		/// </summary>
		public override void OnMouseDown(object sender, MouseEventArgs e)
		{
			base.OnMouseDown(sender, e);

			
			if ( e.Button == MouseButtons.Left )
			{
				// Only the first left press starts a polygon; later presses add nothing, because
				// vertices come from drags and releases.
				if ( !m_bStartedDrawing )
				{
					m_ROIPointList.Clear();

					m_Current = m_First = new PointF(e.X, e.Y);

					m_ROIPointList.Add(m_First);
					m_bStartedDrawing = true;
				}
				
				m_AssociatedControl.Invalidate();
				m_AssociatedControl.Update();
			}
		 }

		/// <summary>
		/// Handler for OnMouseMove event
		/// </summary>
		public override void OnMouseMove(object sender, MouseEventArgs e)
		{
		
			base.OnMouseMove(sender, e);
			
			if ( e.Button == MouseButtons.Left )
			{
				if ( m_ROIPointList.Count > 0 )
				{
					PointF LastPoint = (PointF)m_ROIPointList[m_ROIPointList.Count - 1];

					// Every move with the left button held onto a new pixel adds a vertex, so
					// dragging traces a freehand outline; repeated events at the same pixel are
					// skipped.
					if ( LastPoint.X != e.X || LastPoint.Y != e.Y )
					{
						m_ROIPointList.Add(new PointF(e.X, e.Y));
					}
				}

				m_Current = new PointF(e.X, e.Y);

				m_AssociatedControl.Invalidate();
				m_AssociatedControl.Update();
			}
			else
			{
				// With no button held, only the rubber-band endpoint follows the cursor, and only
				// while a polygon is in progress.
				if ( m_bStartedDrawing )
				{
					m_Current = new PointF(e.X, e.Y);

					m_AssociatedControl.Invalidate();
					m_AssociatedControl.Update();
				}
			}
		}

		/// <summary>
		/// Handler for OnMouseUp event
		/// </summary>
		public override void OnMouseUp(object sender, MouseEventArgs e)
		{
			try
			{
				if ( m_bStartedDrawing && e.Button == MouseButtons.Left )
				{
					// Each left release appends its point without checking whether it duplicates
					// the last vertex.
					m_ROIPointList.Add(new PointF(e.X, e.Y));

					m_AssociatedControl.Invalidate();
					m_AssociatedControl.Update();
				}

				base.OnMouseUp(sender, e);
			}
			catch(Exception exception)
			{
				DebugTracer DbgTrace = new DebugTracer();
				DbgTrace.Write(exception);
				DbgTrace.Trace();
			}
		}

		public override void OnDoubleClick(object sender, System.EventArgs e)
		{
			// Skips finishing when no vertex was added after the first press, or when no
			// polygon is in progress and the list is empty.
			if (m_ROIPointList.Count == 0 || m_First.Equals(m_ROIPointList[m_ROIPointList.Count - 1]))
				return;

			// One world point is made for each screen vertex, each converted through
			// TransScreenToWorld.
			m_WorldPoints = new PointF[m_ROIPointList.Count];
			if (m_WorldTransformation != null)
			{
				int Index = 0;
				foreach(PointF LocalPoint in m_ROIPointList)
				{
					m_WorldPoints[Index] = m_WorldTransformation.TransScreenToWorld(LocalPoint);
					Index++;
				}
			}

			if (m_RoiSet != null)
			{
				m_NewROI = new SingleROI(EROIType.ePolygon, EROIAction.NewROI, m_RoiSet.ROITransformType);
				m_NewROI.Vertices = m_WorldPoints;

				// Multiple-ROI sets always append. Any other set that holds exactly one ROI has it
				// replaced, and with any other count, for example 0, the new ROI is appended.
				if (m_RoiSet.ROISetType == EROISetType.eMultipleROI)
				{
					m_RoiSet.Add(m_NewROI);
				}
				else
				{
					if (m_RoiSet.Count == 1)
					{
						m_RoiSet.RemoveAt(0);
						m_RoiSet.Add(m_NewROI);
					}
					else
					{
						m_RoiSet.Add(m_NewROI);
					}
				}
				m_CurrentROIAction.Set(EViewerROIMode.eEdit);
			}

			// Drawing state is reset whether or not a set existed, so the next left press starts a
			// new polygon.
			m_First = new PointF(0F, 0F);

			m_ROIPointList.Clear();
			m_WorldPoints = null;
			m_bStartedDrawing	= false;
			m_AssociatedControl.Invalidate();
			m_AssociatedControl.Update();

			// Increments the annotation counter by one; the following SubjectManager.Update
			// notifies observers of this and the mode change.
			ViewerControlMultiple.SubjectNode.Instance.AnnotationStatus.Set(ViewerControlMultiple.SubjectNode.Instance.AnnotationStatus.Get()+1);
			#region update
			SoftwarePatterns.SubjectManager.Update();
			#endregion

			base.OnDoubleClick (sender, e);
		}

		public override void OnDecoratorPaint(object sender, Graphics g)
		{
			base.OnDecoratorPaint (sender, g);

			PointF[]  Points = new PointF[m_ROIPointList.Count];

			for (int i=0; i<m_ROIPointList.Count; i++)
				Points[i] = (PointF)m_ROIPointList[i];
		
			// The rubber band needs at least one vertex, and DrawLines needs at least two points,
			// hence the separate count checks.
			if (Points.GetLength(0) > 0)
				g.DrawLine(new Pen(Color.Green, 2.0F), Points[Points.GetLength(0)-1], m_Current);

			if (Points.GetLength(0) > 1)
				g.DrawLines(new Pen(Color.Green, 2.0F), Points);
		}

		#endregion	//	#region	IDecorator implementation
	}
}
