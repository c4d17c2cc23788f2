/*
 * Overlays tracking results on an image control and records where the user clicks, in image pixel
 * coordinates. Painting reads the tracking result list, pairs each position with an offset of the
 * same index, and draws each pair as a red arrow. Both the position and the offset are scaled from
 * image elements to client pixels. A mouse press does the inverse mapping and stores the resulting
 * pixel in the third result entry, then calls SubjectManager.Update. Both paths take the element
 * counts from the image whose ID the viewer subject currently holds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;


using VelmeTro.GUI;
using SoftwarePatterns;
using CommonDataStructures;
using TaldeVel;
using ImageProcessing;
using Quantification;
using GUISubject;

namespace LASLife.Viewer.Decorator
{
    class DecoratorObjectTracker:BDecorator
    {
        

        public DecoratorObjectTracker(Control associatedControl)
            : base(associatedControl)
        {

        }
        public override void OnDecoratorPaint(object sender, Graphics g)
		{
            ArrayList al;
            al = QuanificationLogic.Instance.TrackingResults.Select(new Hashtable(), "");

            // Index 0 is read as the list of positions and index 1 as the matching offsets; the
            // two lists are walked together through cnt.
            ResultObject positions = (ResultObject)al[0];
            ResultObject dimensions = (ResultObject)al[1];

            IImage image = DataManager.RetrieveImage(ViewerControlMultiple.SubjectNode.Instance.CurrentImageID.Get());

            if (image != null)
            {
                if (positions.Object is List<PointF>)
                {
                    Pen tempPen = new Pen(Color.LightGray);
                    Pen currentPen = new Pen(Color.Red);

                    tempPen.DashStyle = DashStyle.Dot;
                    tempPen.Width = 0.5f;
                    currentPen.DashStyle = DashStyle.Solid;
                    currentPen.Width = 3;
                    currentPen.EndCap = LineCap.ArrowAnchor;

                    DMDimensionDescription width = image.GetImageDescription().GetDimDescription(0);
                    DMDimensionDescription height = image.GetImageDescription().GetDimDescription(1);

                    // The step is client pixels per image element along each axis. Example: a
                    // client width of 512 with 256 elements gives stepX = 2.0.
                    double stepX = (double)m_AssociatedControl.ClientSize.Width / (double)width.NumberOfElements;
                    double stepY = (double)m_AssociatedControl.ClientSize.Height / (double)height.NumberOfElements;

                    List<PointF> pos = (List<PointF>)positions.Object;
                    List<PointF> dim = (List<PointF>)dimensions.Object;
                    int cnt = 0;

                    foreach (PointF p in pos)
                    {
                        // Scaled positions are truncated to whole pixels. Example: p = (10, 20)
                        // and offset (3, -1) with both steps at 2.0 draw an arrow from (20, 40) to
                        // (26, 38).
                        int x = (int)(p.X * stepX);
                        int y = (int)(p.Y * stepY);

                        PointF p2 = dim[cnt];
                        int d1 = (int)((p2.X)*stepX);
                        int d2 = (int)((dim[cnt]).Y*stepY);

                        // The arrow head sits at the end of the line, so it points along the
                        // offset and away from the position.
                        g.DrawLine(currentPen, x, y, x + d1, y + d2);

                        cnt++;
                    }

                }
            }
		}

        public override void OnMouseDown(object sender, MouseEventArgs e)
        {
            base.OnMouseDown(sender, e);

            Point loc = new Point(e.X, e.Y);
            IImage image = DataManager.RetrieveImage(ViewerControlMultiple.SubjectNode.Instance.CurrentImageID.Get());

            if (image != null)
            {
                DMDimensionDescription width = image.GetImageDescription().GetDimDescription(0);
                DMDimensionDescription height = image.GetImageDescription().GetDimDescription(1);

                if (width != null && height != null)
                {
                    double stepX = (double)m_AssociatedControl.ClientSize.Width / (double)width.NumberOfElements;
                    double stepY = (double)m_AssociatedControl.ClientSize.Height / (double)height.NumberOfElements;

                    // This divides by the step, which inverts the paint mapping, and truncates the
                    // result. Example: a click at x = 41 with stepX = 2.0 gives image column 20.
                    int xpos = (int)(loc.X / stepX);
                    int ypos= (int)(loc.Y / stepY);

                    ArrayList al = QuanificationLogic.Instance.TrackingResults.Select(new Hashtable(), "");
                    ResultObject picked = (ResultObject)al[2];

                    // The picked point is written into result entry 2, and SubjectManager.Update
                    // then notifies the observers of the change.
                    picked.Object = new Point(xpos, ypos);
                    SubjectManager.Update();
                }
            }
        }
    }
}
