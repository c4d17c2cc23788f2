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
	/// Places a text annotation: the left-button release sets the top-left corner and opens the
	/// text dialog; the text, its colour and font, and the box size come from the dialog. A
	/// cancelled dialog or an empty text creates nothing.
	/// </summary>
	public class CreatorAnnotationText : BCreator
	{
		public CreatorAnnotationText(Control associatedControl, ScaleTransform WorldTransformation, ulong AssociatedROISetID, ITSubjectEntry<EViewerROIMode> CurrentROIAction)
			: base(associatedControl, WorldTransformation, AssociatedROISetID, CurrentROIAction)
		{
			m_RoiPoints = new PointF[4];
			m_WorldPoints = new PointF[4];
		}

		#region Event handlers
		public override void OnMouseUp(object sender, MouseEventArgs e)
		{
			try
			{
				if (e.Button != MouseButtons.Left || m_RoiSet == null || m_WorldTransformation == null)
					return;

				LASLife.Forms.FormAnnText dlg = new LASLife.Forms.FormAnnText();
				dlg.Location = m_AssociatedControl.PointToScreen(new Point(e.X, e.Y));
				if (dlg.ShowDialog() == DialogResult.OK && dlg.Value.Length > 0)
				{
					AnnotationROI newROI = new AnnotationROI(EROIType.eText, EROIAction.eUnDefined, m_RoiSet.ROITransformType);
					newROI.AnnText = dlg.Value;
					newROI.AnnTextColour = dlg.TextColour;
					newROI.AnnFont = dlg.TextFont;
					newROI.Vertices = CreateBoxPoints(new PointF(e.X, e.Y), dlg.TextWidth, dlg.TextHeight);

					// A single-ROI set keeps one ROI: the new text replaces the existing one.
					if (m_RoiSet.ROISetType == EROISetType.eROISetSingle && m_RoiSet.Count == 1)
					{
						m_RoiSet.RemoveAt(0);
					}
					m_RoiSet.Add(newROI);
					if (m_RoiSet.ID == ROIRepository.ROISetID_Annotation)
					{
						newROI.Name = "";
						newROI.ROIColor = SingleROI.DefaultAnnotationColour;
					}

					m_AssociatedControl.Invalidate();
					m_AssociatedControl.Update();

					ViewerControlMultiple.SubjectNode.Instance.AnnotationStatus.Set(ViewerControlMultiple.SubjectNode.Instance.AnnotationStatus.Get() + 1);
					SubjectManager.Update();
				}
				dlg.Dispose();

				base.OnMouseUp(sender, e);
			}
			catch (Exception ex)
			{
				DebugTracer tracer = new DebugTracer();
				tracer.Write(ex);
				tracer.Trace();
			}
		}
		#endregion
	}
}
