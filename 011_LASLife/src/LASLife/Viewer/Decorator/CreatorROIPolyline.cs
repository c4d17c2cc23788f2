/*
 * Lets the user draw a polyline ROI on a viewer control with the mouse and adds it to the
 * associated ROI set on double-click. A left press starts a polyline, dragging with the left
 * button adds each new mouse position as a vertex, and each left release adds another vertex.
 * Between clicks, the last vertex is joined to the cursor as a preview. The double-click converts
 * the screen vertices to world coordinates, stores them in a new SingleROI, switches the ROI mode
 * to editing and clears the drawing state; m_First at (0,0) marks that no polyline has been
 * started.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

using CommonDataStructures;
using TaldeVel;
using CommonDataStructures.ROIs;

using SoftwarePatterns;
using LASLife.Viewer;

namespace LASLife.Viewer.Decorator
{
	public class CreatorROIPolyline : BCreator
	{
		#region Variables
		private PointF m_First;
		private PointF m_Current;
		private ArrayList m_ROIPointList;
		/// <summary>
		/// Set while a polyline is in progress, so moves without a button still update the preview
		/// end point.
		/// </summary>
		private bool bCreating = false;
		private SingleROI m_NewROI;
		#endregion	
	
		#region Constructors
		public CreatorROIPolyline(Control associatedControl, ScaleTransform WorldTransformation, ulong AssociatedROISetID, ITSubjectEntry<EViewerROIMode> CurrentROIAction) :
			base(associatedControl, WorldTransformation, AssociatedROISetID, CurrentROIAction)
		{
			m_First = new PointF(0, 0);			
			m_ROIPointList = new ArrayList();
		}
		#endregion

		#region Event methods and eventhandler

		public override void OnMouseDown(object sender, MouseEventArgs e)
		{
			base.OnMouseDown(sender, e);
			// Continue with the operation only if the left mouse button was pressed
			if (!(e.Button == MouseButtons.Left)) return;
			// Only the first press of a polyline resets the list; later presses leave the points
			// alone, and the release adds the vertex.
			if(m_First.Equals(new PointF(0, 0)))
			{
				m_ROIPointList.Clear ();
				m_Current = m_First = new PointF(e.X, e.Y);
				m_ROIPointList.Add(m_First);
				bCreating = true;
			}

			m_AssociatedControl.Invalidate ();
			m_AssociatedControl.Update();
		}

		public override void OnMouseMove(object sender, MouseEventArgs e)
		{
			base.OnMouseMove(sender, e);
			if (e.Button == MouseButtons.Left)
			{
				if (m_ROIPointList.Count > 0)
				{
					PointF last = (PointF) m_ROIPointList[m_ROIPointList.Count - 1];
					// Repeated events at the same position add no duplicate vertex.
					if ((last.X != e.X)||(last.Y != e.Y))
					{
						m_ROIPointList.Add(new PointF(e.X, e.Y));
					}
				}
				m_Current = new PointF(e.X, e.Y);

				m_AssociatedControl.Invalidate ();
				m_AssociatedControl.Update();
			}
			else
			{
				// Without a button, the cursor only moves the end of the preview line, and only
				// while a polyline is under way.
				if (bCreating)
				{
					m_Current = new PointF(e.X, e.Y);
					m_AssociatedControl.Invalidate ();
					m_AssociatedControl.Update();
  				}
			}
		}

		public override void OnMouseUp(object sender, MouseEventArgs e)
		{
			try
			{
				if (e.Button == MouseButtons.Left)
				{
					// Each left release adds its position as a vertex, so a click without a drag
					// ends a segment there.
					m_ROIPointList.Add(new PointF(e.X, e.Y));
					m_AssociatedControl.Invalidate ();
					m_AssociatedControl.Update();
				}
				base.OnMouseUp(sender, e);
			}
			catch (Exception ex)
			{
				// Errors are written to the debug tracer and not rethrown.
				DebugTracer trace = new DebugTracer();
				trace.Write(ex);
				trace.Trace();
			}
		}

		public override void OnDoubleClick(object sender, System.EventArgs e)
		{
			// A double-click ends with a point at the start point when no drag took place, so no
			// ROI is created and the state is kept. An empty list is skipped the same way.
			if (m_ROIPointList.Count == 0 || m_First.Equals(m_ROIPointList[m_ROIPointList.Count-1])) return;
				
			// One world point for each recorded screen point, in drawing order.
			m_WorldPoints = new PointF[m_ROIPointList.Count];
			if(m_WorldTransformation !=null)
			{
				int index = 0;
				foreach(PointF p in m_ROIPointList)
				{
					m_WorldPoints[index] = m_WorldTransformation.TransScreenToWorld(p);
					index++;
				}
			}

			if(!(m_RoiSet == null))
			{
				m_NewROI = new SingleROI(EROIType.ROIPolyLine, EROIAction.Create, m_RoiSet.ROITransformType);
				m_NewROI.Vertices = m_WorldPoints;

				// add the created ROI to the RoiSet and set CombiningMode if necessary
				if(((m_RoiSet.ROISetType).Equals(EROISetType.SimulationBleaching))										)
				{
					// Simulation bleaching sets collect every polyline that is drawn.
					m_RoiSet.Add(m_NewROI);		
				}
				else
				{
					//check a single ROI exists
					if(m_RoiSet.Count == 1)
					{
						// In any other set, a single existing ROI is replaced by the new one; an
						// empty set or one with several ROIs gets the new ROI added.
						m_RoiSet.RemoveAt(0);
						m_RoiSet.Add(m_NewROI);
					}
					else
					{
						m_RoiSet.Add(m_NewROI);
					}
				}

				// set the next ROI action
				m_CurrentROIAction.Set(EViewerROIMode.eEdit);
			}
			//reset 
			m_First = new PointF(0, 0);
			// Together with m_First back at (0,0), clearing the list lets the next left press
			// begin a fresh polyline.
			m_ROIPointList.Clear ();
			bCreating = false;

			m_AssociatedControl.Invalidate ();
			m_AssociatedControl.Update();

			// Raise annotation change count
			ViewerControlMultiple.SubjectNode.Instance.AnnotationStatus.Set(ViewerControlMultiple.SubjectNode.Instance.AnnotationStatus.Get() + 1);
			//inform the observers that the ROIManager has changed
			SubjectManager.Update();

			base.OnDoubleClick (sender, e);
		}

		public override void OnDecoratorPaint(object sender, Graphics g)
		{
			base.OnDecoratorPaint (sender, g);
 
			PointF[] pts;
			// The ArrayList is copied into an array because DrawLines takes a PointF array.
			pts = new PointF[m_ROIPointList.Count];
			for(int i = 0; i < m_ROIPointList.Count; i++)
			{
				pts[i] = (PointF) m_ROIPointList[i];
			}
			// With one point only the preview line is drawn; from two points on, the recorded
			// polyline is drawn as well.
			if (pts.GetLength(0) > 0)
				g.DrawLine(new Pen(Color.Green, 2), pts[pts.GetLength(0)-1], m_Current);
			if (pts.GetLength(0) > 1)
				g.DrawLines(new Pen(Color.Green, 2), pts);

		}
		#endregion

	} // CreatorROIPolyline
}
