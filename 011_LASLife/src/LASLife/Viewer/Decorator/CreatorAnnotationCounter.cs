using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using SoftwarePatterns;
using CommonDataStructures;
using CommonDataStructures.ROIs;
using TaldeVel;

namespace LASLife.Viewer.Decorator
{
	/// <summary>
	/// Counts objects: each left-button release places the viewer's current count value as a
	/// text annotation at the mouse position and raises the count by one, so successive clicks
	/// are labelled 1, 2, 3, ... Colour and font are the viewer's annotation colour and font.
	/// </summary>
	public class CreatorAnnotationCounter : BCreator
	{
		public CreatorAnnotationCounter(Control associatedControl, ScaleTransform WorldTransformation, ulong AssociatedROISetID, ITSubjectEntry<EViewerROIMode> CurrentROIAction)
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

				ViewerControlMultiple.SubjectNode viewerSubject = ViewerControlMultiple.SubjectNode.Instance;
				uint count = viewerSubject.AnnotationCountValue.Value;
				Font font = viewerSubject.AnnotationFont.Value;
				string text = count.ToString(CultureInfo.InvariantCulture);

				AnnotationROI newROI = new AnnotationROI(EROIType.eText, EROIAction.eUnDefined, m_RoiSet.ROITransformType);
				newROI.AnnText = text;
				newROI.AnnTextColour = viewerSubject.AnnotationColour.Value;
				newROI.AnnFont = font;

				// The box is as large as the text, with the click point at its centre.
				Size textSize = TextRenderer.MeasureText(text, font);
				newROI.Vertices = CreateBoxPoints(new PointF(e.X - textSize.Width / 2f, e.Y - textSize.Height / 2f), textSize.Width, textSize.Height);

				m_RoiSet.Add(newROI);
				if (m_RoiSet.ID == ROIRepository.ROISetID_Annotation)
				{
					newROI.Name = "";
					newROI.ROIColor = SingleROI.DefaultAnnotationColour;
				}

				viewerSubject.AnnotationCountValue.Set(count + 1);

				m_AssociatedControl.Invalidate();
				m_AssociatedControl.Update();

				viewerSubject.AnnotationStatus.Set(viewerSubject.AnnotationStatus.Get() + 1);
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
		#endregion
	}
}
