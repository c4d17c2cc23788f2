/*
 * Places a date annotation on the viewer with one left click. Mouse-down records the screen point.
 * Mouse-up builds a rectangle there and opens a date dialog prefilled with the selected image's
 * first time stamp. The rectangle is then resized to the returned text, and its world corners go
 * into a new annotation ROI added to the current set. CreateRectPoints refills m_RoiPoints and
 * m_WorldPoints, and GetDateInput reads m_RoiPoints, so the rectangle must exist before the dialog
 * step.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using TaldeVel;
using System.Collections;

using ImageConversion;
using SoftwarePatterns;
using CommonDataStructures;

using CommonDataStructures.ROIs;
using GUISubject;

namespace LASLife.Viewer.Decorator
{
	public class CreatorAnnotationDate : BCreator
	{
		/// <summary>
		/// Screen point of the last left mouse-down; set to (-1,-1) once an annotation is placed.
		/// </summary>
		private PointF m_First ;
		private AnnotationROI m_NewROI = null;

		public CreatorAnnotationDate(System.Windows.Forms.Control associatedControl, ScaleTransform WorldTransformation, ulong AssociatedROISetID, ITSubjectEntry<EViewerROIMode> CurrentROIAction) :
			base(associatedControl, WorldTransformation, AssociatedROISetID, CurrentROIAction)
		{
		
			m_First = new PointF(0.0f, 0.0f);
			m_RoiPoints = new PointF[4];
			m_WorldPoints = new PointF[4];
			
		
		}

		public override void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
            base.OnMouseDown(sender, e);
			
			if (e.Button == MouseButtons.Left)
			{
				m_First = new PointF(e.X, e.Y);

				m_AssociatedControl.Invalidate();
				m_AssociatedControl.Update();
			}
		}
          

		/// <summary>
		/// Dragging has no effect: the size comes from the fixed start size and the dialog, not
		/// from the mouse path.
		/// </summary>
		public override void OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}

		public override void OnMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left)
				return;

            
			// Starting size is 200 by 20 pixels from the click; a click at (10,50) gives corners
			// (10,50) to (210,70).
			PointF pStop = new PointF(m_First.X + 200, m_First.Y + 20);

			CreateRectPoints(m_First, pStop);

			if (m_RoiSet != null) 
			{
				m_NewROI = new AnnotationROI(EROIType.Annotation, EROIAction.None, m_RoiSet.ROITransformType);

				// Create Annotationtext dialog
				GetDateInput();

				m_NewROI.Vertices = m_WorldPoints;

				// Target sets collect every annotation; other set types have a single existing ROI
				// replaced by the new one, while an empty set or one with several ROIs just gets
				// it appended.
				if (m_RoiSet.ROISetType.Equals(EROISetType.TargetSet))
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
			}

			// The ROI is added whether or not the dialog was confirmed; the start point is then
			// reset and the rectangle collapsed onto it.
			m_First = new PointF(-1, -1);
			CreateRectPoints(m_First, m_First);
			m_AssociatedControl.Invalidate();
			m_AssociatedControl.Update();

			// Request Settings change
			ViewerControlMultiple.SubjectNode.Instance.AnnotationStatus.Set(ViewerControlMultiple.SubjectNode.Instance.AnnotationStatus.Get() + 1);
			SubjectManager.Update();

			base.OnMouseUp(sender, e);
		}

		public override void OnDecoratorPaint(object sender, System.Drawing.Graphics g)
		{
			base.OnDecoratorPaint (sender, g);
		}

		protected PointF[] CreateRectPoints(PointF p1, PointF p2)
		{
			// Sorting gives the corner order top-left, top-right, bottom-right, bottom-left in
			// screen space whichever way the two points lie.
			float fSortedMinX = Math.Min(p1.X, p2.X);
			float fSortedMaxX = Math.Max(p1.X, p2.X);

			float fSortedMinY = Math.Min(p1.Y, p2.Y);
			float fSortedMaxY = Math.Max(p1.Y, p2.Y);


			float fW = fSortedMaxX - fSortedMinX;
			float fH = fSortedMaxY - fSortedMinY;
			
			m_RoiPoints[0] =  new PointF(fSortedMinX, fSortedMinY);
			m_RoiPoints[1] =  new PointF(fSortedMinX + fW, fSortedMinY);
			m_RoiPoints[2] =  new PointF(fSortedMinX + fW, fSortedMinY + fH);
			m_RoiPoints[3] =  new PointF(fSortedMinX, fSortedMinY + fH);


			// Without a world transformation the screen corners are still stored, but the world
			// corners are left as they were and null is returned.
			if (m_WorldTransformation != null)
			{
				int nCounter = 0;
				foreach (System.Drawing.PointF item in m_RoiPoints)
				{
					m_WorldPoints[nCounter] = m_WorldTransformation.TransScreenToWorld(item);
					nCounter ++;
				}

				return m_WorldPoints;
			}
			else
				return null;
		}

		private void GetDateInput()
		{
			DateTime time = GetImageDateTime();
										
			LASLife.Forms.FormAnnDate dlg = new LASLife.Forms.FormAnnDate();
										
			dlg.TextColour = m_NewROI.AnnTextColour;
			dlg.DateTime = time;
			
			
			
			// The dialog opens over the annotation's top-left corner, converted from control
			// client to screen coordinates.
			int nX0 = (int)m_RoiPoints[0].X;
			int nY0 = (int)m_RoiPoints[0].Y;
			int nWidth = 400;
			int nHeight  = (int)(m_RoiPoints[1].Y - m_RoiPoints[0].Y);

            //Create a rectangle
            System.Drawing.Rectangle rect = new Rectangle(nX0, nY0, nWidth, nHeight);

            // Convert the rectangle coordinates from client coordinates to screen coordinates
            System.Drawing.Rectangle screenRectangleStart = m_AssociatedControl.RectangleToScreen(rect);

            dlg.Location = new System.Drawing.Point(screenRectangleStart.Left , screenRectangleStart.Top);


			if (dlg.ShowDialog() == DialogResult.OK)
			{
				string strText = dlg.DateTimeString;
				
				m_NewROI.AnnText = strText;
				m_NewROI.AnnTextColour = dlg.TextColour;
				m_NewROI.AnnFont = dlg.TextFont;

				// On OK the dialog's measured text size replaces the defaults so the rectangle
				// fits the text; otherwise width 400 and the height computed above are kept.
				nWidth = dlg.TextWidth;
				nHeight = dlg.TextHeight;
			}
			// Point p2 calc text width 
			CreateRectPoints(m_First, new PointF(m_RoiPoints[0].X + nWidth, m_RoiPoints[0].Y + nHeight));
		}

		private DateTime GetImageDateTime()
		{
			// Falls back to the current time when no element is selected, the lookup fails, the
			// element is not an image or it has no time stamps.
			DateTime time = DateTime.Now;

			DMObject t_Object = null;

			int nSelectedImageReference = ExpTreeSubjectNode.Instance.SelectedElementID.Get();
			if (nSelectedImageReference > 0) 
			{
				try
				{
					t_Object = DataManager.Instance.Factory.GetElement(nSelectedImageReference);
				}
				catch (DMException e)
				{
					DebugTracer dbg = new DebugTracer();
					dbg.Write(e);
					dbg.Trace();
				}
			}

			if (t_Object != null && t_Object is DMImage)
			{
				DMImage t_image = (DMImage)t_Object;

				ArrayList aryStampList = t_image.GetTimeStampList(0, new Hashtable(), EDimIdentifier.None);                
				if (aryStampList.Count > 0)
				{
					time = (DateTime) aryStampList[0];
				}
			}

			return time;
		}
	}
}
