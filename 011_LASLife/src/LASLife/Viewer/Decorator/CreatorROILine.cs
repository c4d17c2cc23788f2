using System;
using System.Drawing;
using System.Windows.Forms;

using SoftwarePatterns;
using CommonDataStructures;
using CommonDataStructures.ROIs;
using TaldeVel;

namespace LASLife.Viewer.Decorator
{
	/// <summary>
	/// Creates a line ROI from a left-button drag: the press is the start point, the release the
	/// end point. A click without movement creates nothing.
	/// </summary>
	public class CreatorROILine : BCreator
	{
		#region Members
		protected PointF m_First;
		protected PointF m_Current;
		protected bool m_bDragging = false;
		#endregion

		public CreatorROILine(Control associatedControl, ScaleTransform WorldTransformation, ulong AssociatedROISetID, ITSubjectEntry<EViewerROIMode> CurrentROIAction)
			: base(associatedControl, WorldTransformation, AssociatedROISetID, CurrentROIAction)
		{
			m_First = new PointF(0, 0);
			m_Current = m_First;
		}

		#region Event handlers
		public override void OnMouseDown(object sender, MouseEventArgs e)
		{
			base.OnMouseDown(sender, e);
			if (e.Button == MouseButtons.Left)
			{
				m_First = m_Current = new PointF(e.X, e.Y);
				m_bDragging = true;
				m_AssociatedControl.Invalidate();
				m_AssociatedControl.Update();
			}
		}

		public override void OnMouseMove(object sender, MouseEventArgs e)
		{
			base.OnMouseMove(sender, e);
			if (m_bDragging && e.Button == MouseButtons.Left)
			{
				m_Current = new PointF(e.X, e.Y);
				m_AssociatedControl.Invalidate();
				m_AssociatedControl.Update();
			}
		}

		public override void OnMouseUp(object sender, MouseEventArgs e)
		{
			try
			{
				if (e.Button != MouseButtons.Left || !m_bDragging)
					return;

				m_bDragging = false;
				PointF last = new PointF(e.X, e.Y);
				if (!m_First.Equals(last) && m_RoiSet != null && m_WorldTransformation != null)
				{
					SingleROI newROI = NewROI(new PointF[] { m_WorldTransformation.TransScreenToWorld(m_First), m_WorldTransformation.TransScreenToWorld(last) });

					// A single-ROI set keeps one ROI: the new line replaces the existing one.
					if (m_RoiSet.ROISetType == EROISetType.eROISetSingle && m_RoiSet.Count == 1)
					{
						m_RoiSet.RemoveAt(0);
					}
					m_RoiSet.Add(newROI);

					if (m_RoiSet.ID == ROIRepository.ROISetID_Annotation)
					{
						// Annotations stay in draw mode; other ROIs switch to edit mode.
						newROI.Name = AnnotationName(newROI);
						newROI.ROIColor = SingleROI.DefaultAnnotationColour;
					}
					else
					{
						m_CurrentROIAction.Set(EViewerROIMode.eEdit);
					}
				}

				m_AssociatedControl.Invalidate();
				m_AssociatedControl.Update();

				ViewerControlMultiple.SubjectNode.Instance.AnnotationStatus.Set(ViewerControlMultiple.SubjectNode.Instance.AnnotationStatus.Get() + 1);
				SubjectManager.Update();

				base.OnMouseUp(sender, e);
			}
			catch (Exception ex)
			{
				DebugTracer tracer = new DebugTracer();
				tracer.Write(ex);
				tracer.Trace();
			}
		}

		/// <summary>
		/// The ROI for the dragged start and end point, in world coordinates.
		/// </summary>
		protected virtual SingleROI NewROI(PointF[] worldPoints)
		{
			SingleROI newROI = new SingleROI(EROIType.eLine, EROIAction.eUnDefined, m_RoiSet.ROITransformType);
			newROI.Vertices = worldPoints;
			return newROI;
		}

		/// <summary>
		/// The label of the ROI when it is an annotation; annotations have none.
		/// </summary>
		protected virtual string AnnotationName(SingleROI newROI)
		{
			return "";
		}

		/// <summary>
		/// Draws the rubber band while the left button is down.
		/// </summary>
		public override void OnDecoratorPaint(object sender, Graphics g)
		{
			base.OnDecoratorPaint(sender, g);
			if (m_bDragging)
			{
				g.DrawLine(new Pen(Color.Green, 2), m_First, m_Current);
			}
		}
		#endregion
	}
}
