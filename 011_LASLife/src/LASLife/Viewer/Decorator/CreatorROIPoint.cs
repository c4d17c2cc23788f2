/*
 * Lets the user place one point ROI on the viewer with the left mouse button. A press starts
 * tracking, a drag moves the tracked screen position, and the paint handler draws a cross there.
 * The release converts its position to world coordinates and adds a point ROI to the associated
 * set. m_bPressed links the handlers, so a release with no earlier left press seen here adds
 * nothing. After each completed click the control repaints, the annotation status counter goes up
 * and the subject manager is updated.
 */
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
	/// Creates a point ROI where the left button is released.
	/// </summary>
	public class CreatorROIPoint : BCreator
	{
		#region Members
		/// <summary>
		/// Screen position of the cross in control pixels; it is only drawn while m_bPressed is
		/// set.
		/// </summary>
		private PointF m_Current;
		/// <summary>
		/// Set by a left press and cleared by a left release; it gates drag updates, painting and
		/// ROI creation.
		/// </summary>
		private bool m_bPressed = false;
		#endregion

		public CreatorROIPoint(Control associatedControl, ScaleTransform WorldTransformation, ulong AssociatedROISetID, ITSubjectEntry<EViewerROIMode> CurrentROIAction)
			: base(associatedControl, WorldTransformation, AssociatedROISetID, CurrentROIAction)
		{
			m_Current = new PointF(0, 0);
		}

		#region Event handlers
		public override void OnMouseDown(object sender, MouseEventArgs e)
		{
			base.OnMouseDown(sender, e);
			if (e.Button == MouseButtons.Left)
			{
				m_Current = new PointF(e.X, e.Y);
				m_bPressed = true;
				m_AssociatedControl.Invalidate();
				// Update repaints at once after Invalidate, so the cross appears under the cursor
				// without waiting for the message queue.
				m_AssociatedControl.Update();
			}
		}

		public override void OnMouseMove(object sender, MouseEventArgs e)
		{
			base.OnMouseMove(sender, e);
			if (m_bPressed && e.Button == MouseButtons.Left)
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
				// This early return is inside the try, so base.OnMouseUp is skipped for other
				// buttons and for left releases without a press.
				if (e.Button != MouseButtons.Left || !m_bPressed)
					return;

				// Cleared before the ROI is built, so the repaint below no longer draws the cross
				// even when the set or the transformation is missing.
				m_bPressed = false;
				if (m_RoiSet != null && m_WorldTransformation != null)
				{
					SingleROI newROI = new SingleROI(EROIType.ePoint, EROIAction.eUnDefined, m_RoiSet.ROITransformType);
					newROI.Vertices = new PointF[] { m_WorldTransformation.TransScreenToWorld(new PointF(e.X, e.Y)) };

					// A single-ROI set keeps one ROI: the new point replaces the existing one.
					if (m_RoiSet.ROISetType == EROISetType.eROISetSingle && m_RoiSet.Count == 1)
					{
						m_RoiSet.RemoveAt(0);
					}
					m_RoiSet.Add(newROI);

					// Name and colour are set after Add. Only points outside the annotation set
					// switch the viewer to edit mode.
					if (m_RoiSet.ID == ROIRepository.ROISetID_Annotation)
					{
						newROI.Name = "";
						newROI.ROIColor = SingleROI.DefaultAnnotationColour;
					}
					else
					{
						m_CurrentROIAction.Set(EViewerROIMode.eEdit);
					}
				}

				m_AssociatedControl.Invalidate();
				m_AssociatedControl.Update();

				// Runs even when no ROI was added because the set or the transformation was null.
				ViewerControlMultiple.SubjectNode.Instance.AnnotationStatus.Set(ViewerControlMultiple.SubjectNode.Instance.AnnotationStatus.Get() + 1);
				SubjectManager.Update();

				base.OnMouseUp(sender, e);
			}
			catch (Exception ex)
			{
				// Any exception is traced and swallowed, so no error leaves the mouse handler.
				DebugTracer tracer = new DebugTracer();
				tracer.Write(ex);
				tracer.Trace();
			}
		}

		/// <summary>
		/// Marks the point with a small cross while the left button is down.
		/// </summary>
		public override void OnDecoratorPaint(object sender, Graphics g)
		{
			base.OnDecoratorPaint(sender, g);
			if (m_bPressed)
			{
				Pen pen = new Pen(Color.Green, 2);
				// Each arm reaches 5 px from the point: a press at (100, 40) draws (95, 40)-(105,
				// 40) and (100, 35)-(100, 45).
				g.DrawLine(pen, m_Current.X - 5, m_Current.Y, m_Current.X + 5, m_Current.Y);
				g.DrawLine(pen, m_Current.X, m_Current.Y - 5, m_Current.X, m_Current.Y + 5);
			}
		}
		#endregion
	}
}
