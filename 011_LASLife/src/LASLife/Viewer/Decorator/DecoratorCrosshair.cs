/*
 * Draws a dashed white crosshair over an image viewer at a shared image-space position, and lets
 * the left mouse button drag it. An observer watches the current-image ID and position entries. An
 * image change rebuilds the world rectangle from the image frame and recentres the crosshair when
 * the size differs, and either change repaints the control. A ScaleTransform maps image pixels to
 * screen pixels. Its drawing area is the viewer's virtual rectangle shifted by the negated
 * position of the visible rectangle. Mouse input is clamped to that area, converted to image
 * coordinates and written back to the position entry.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

using System.Windows.Forms;

using SoftwarePatterns;
using CommonDataStructures;
using VelmeTro.GUI;
using TaldeVel;
using GUISubject;

namespace LASLife.Viewer.Decorator
{
	public class DecoratorCrosshair : BDecorator
	{
		private IObserver m_Observer = null;

		protected ITSubjectEntry<int>			m_CurrentImageID;
		protected ITSubjectEntry<Point>			m_PositionEntry;
		protected ScaleTransform				m_ImageToScreenTransformation = new ScaleTransform();
		protected bool							m_bShowCrosshair = true;

		/// <summary>
		/// Set only by a left press that OnMouseDown accepts, and cleared on any mouse up; dragging
		/// moves the crosshair only while it is set.
		/// </summary>
		protected bool							m_bMouseDown = false;

		public DecoratorCrosshair(Control associatedControl, ITSubjectEntry<int> currentImageID, ITSubjectEntry<Point> positionEntry) : base(associatedControl)
		{
			m_CurrentImageID = currentImageID;
			m_PositionEntry = positionEntry;

			m_Observer = SubjectManager.CreateObserver("DecoratorCrosshair");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register(m_CurrentImageID);
			m_Observer.Register(m_PositionEntry);

			// Uses the current image to set the world rectangle; if that rectangle changes, the
			// crosshair is also moved to the image centre.
			InitializeTransformationWorldCoords();

			// Only a ViewerDisplayImage supplies the virtual and visible rectangles; for other
			// controls the drawing area keeps the transform's default.
			if(m_AssociatedControl is ViewerDisplayImage)
			{
				Rectangle rect = ((ViewerDisplayImage) m_AssociatedControl).VirtualRectangle;
				rect.Location = ((ViewerDisplayImage) m_AssociatedControl).VisibleRectangle.Location;
				// Negating the visible location places the image origin on screen: a visible
				// rectangle starting at (100, 50) gives a drawing area starting at (-100, -50).
				rect.X = -rect.X;
				rect.Y = -rect.Y;
				m_ImageToScreenTransformation.DrawingArea = rect;
			}
		}

		public override void Dispose()
		{
			base.Dispose ();

			if(m_Observer != null)
			{
				m_Observer.UpdateEvent -= new ObserverUpdateHandler(OnUpdateObserver);
				m_Observer.Dispose();
				m_Observer = null;
			}
		}

		protected virtual void InitializeTransformationWorldCoords()
		{
			// The retrieved image is disposed after use; when there is no image, the transform and
			// position stay unchanged.
			DMImage image = DataManager.RetrieveImage(m_CurrentImageID.Get());
			if(image != null)
			{
				m_ImageToScreenTransformation.YStart = EnumYOrigin.Top;
				Rectangle rect = new Rectangle(0, 0, image.FrameRectangle.Width, image.FrameRectangle.Height);
				// Only a size change recentres the crosshair; switching to an image of the same
				// size keeps its position. A 512x256 frame gives world (0,0,512,256) and centre
				// (256,128).
				if(m_ImageToScreenTransformation.WorldCoordinates != rect)
				{
					m_ImageToScreenTransformation.WorldCoordinates = rect;
					m_PositionEntry.Set(new Point(rect.Width / 2, rect.Height / 2));
				}
				image.Dispose();
			}
		}

		private void OnUpdateObserver(object sender, EventArgs e)
		{
			bool bUpdate = false;
			// The image change is handled first, so the transform is current before the repaint
			// below.
			if(m_Observer.HasEntryChanged(m_CurrentImageID))
			{
				InitializeTransformationWorldCoords();
				bUpdate = true;
			}
			if(m_Observer.HasEntryChanged(m_PositionEntry))
			{
				bUpdate = true;
			}
			if(bUpdate)
			{
				// Invalidate followed by Update repaints the control at once instead of waiting
				// for the message queue.
				m_AssociatedControl.Invalidate();
				m_AssociatedControl.Update();
			}
		}

		public override void OnDecoratorPaint(object sender, Graphics g)
		{
			DMImage image = DataManager.RetrieveImage(m_CurrentImageID.Get());
			// The crosshair is skipped for RGB images; the image is disposed at the end in every
			// case where one was retrieved.
			if(m_bShowCrosshair && image != null && !image.GetImageDescription().IsRGBImage())
			{
				PointF cursorPos = new PointF(m_PositionEntry.Value.X, m_PositionEntry.Value.Y);
				DMImageDescription imageDesc = image.GetImageDescription();
				// Limits the position to the last pixel index; for example, position 600 on a
				// 512-wide image becomes 511.
				cursorPos.X = Math.Min(cursorPos.X, imageDesc.GetDimDescription(0).NumberOfElements-1);
				cursorPos.Y = Math.Min(cursorPos.Y, imageDesc.GetDimDescription(1).NumberOfElements-1);
				// The +0.5 moves the lines to the centre of the pixel rather than its top-left
				// corner.
				cursorPos.X += 0.5f;
				cursorPos.Y += 0.5f;
				PointF point = m_ImageToScreenTransformation.TransWorldToScreen(cursorPos);
				Point p = new Point((int)point.X, (int)point.Y);
				// Keeps the lines inside the control, between 0 and Width-2 (and Height-2).
				p.X = Math.Min(p.X, m_AssociatedControl.Width-2);
				p.Y = Math.Min(p.Y, m_AssociatedControl.Height-2);
				p.X = Math.Max(p.X, 0);
				p.Y = Math.Max(p.Y, 0);
				Pen p2 = new Pen(Color.White, 1.0f);
				p2.DashStyle = DashStyle.Dash ;
				p2.DashCap = DashCap.Flat;
				// Draw vertical line
				g.DrawLine(p2,
					new Point(p.X,0),
					new Point(p.X,m_AssociatedControl.Height - 1));
				// Draw horizontal line
				g.DrawLine(p2,
					new Point(0,p.Y),
					new Point(m_AssociatedControl.Width - 1,p.Y));
			}
			if(image != null)
				image.Dispose();
		}

		/// <summary>
		/// Both rectangle handlers rebuild the drawing area from the changed rectangle plus the
		/// other current one, and require the associated control to be a ViewerDisplayImage.
		/// </summary>
		public override void OnVirtualRectChanged(object sender, Rectangle virtualRect)
		{
			Rectangle rect = virtualRect;
			rect.Location = ((ViewerDisplayImage) m_AssociatedControl).VisibleRectangle.Location;
			rect.X = -rect.X;
			rect.Y = -rect.Y;
			m_ImageToScreenTransformation.DrawingArea = rect;
		}

		public override void OnVisibleRectChanged(object sender, Rectangle visibleRect)
		{
			Rectangle rect = ((ViewerDisplayImage) m_AssociatedControl).VirtualRectangle;
			rect.Location = visibleRect.Location;
			rect.X = -rect.X;
			rect.Y = -rect.Y;
			m_ImageToScreenTransformation.DrawingArea = rect;
		}

		public override void OnMouseMove(object sender, MouseEventArgs e)
		{
			if(e.Button == System.Windows.Forms.MouseButtons.Left && m_bMouseDown)
			{
				int x = Math.Max((int)m_ImageToScreenTransformation.DrawingArea.Left, Math.Min((int)m_ImageToScreenTransformation.DrawingArea.Right, e.X));
				int y = Math.Max((int)m_ImageToScreenTransformation.DrawingArea.Top, Math.Min((int)m_ImageToScreenTransformation.DrawingArea.Bottom, e.Y));
				UpdateImagePos(new Point(x, y));
			}
		}

		public override void OnMouseDown(object sender, MouseEventArgs e)
		{
			if(e.Button == System.Windows.Forms.MouseButtons.Left)
			{
				// As a background decorator, a press only grabs the crosshair within 2 pixels of
				// one of its lines. With the crosshair at (100,80), a click at (101,300) starts a
				// drag, and a click at (150,300) returns.
				if(IsBackgroundDecorator)
				{
					Point crossHairPosiion = m_PositionEntry.Get();
					Point crossHairScreenPosition = m_ImageToScreenTransformation.TransWorldToScreen(crossHairPosiion);
					if(e.X < crossHairScreenPosition.X-2 || e.X > crossHairScreenPosition.X+2)
					{
						if(e.Y < crossHairScreenPosition.Y-2 || e.Y > crossHairScreenPosition.Y+2)
							return;
					}
				}

				// A press that is accepted also shows the crosshair again if it was hidden through
				// the context menu.
				m_bShowCrosshair = true;
				m_bMouseDown = true;

				// Clamps the press to the drawing area; with Left -100 and Right 924, e.X = 1000
				// becomes 924.
				int x = Math.Max((int)m_ImageToScreenTransformation.DrawingArea.Left, Math.Min((int)m_ImageToScreenTransformation.DrawingArea.Right, e.X));
				int y = Math.Max((int)m_ImageToScreenTransformation.DrawingArea.Top, Math.Min((int)m_ImageToScreenTransformation.DrawingArea.Bottom, e.Y));
				UpdateImagePos(new Point(x, y));
			}
		}

		public override void OnMouseUp(object sender, MouseEventArgs e)
		{
			m_bMouseDown = false;
		}

		private void UpdateImagePos(Point screenPos)
		{
			// Converts the point to image pixels and caps it at the last index; if no image is
			// found, the converted point is stored unchanged.
			Point point = m_ImageToScreenTransformation.TransScreenToWorld(screenPos);
			DMImage image = DataManager.RetrieveImage(m_CurrentImageID.Get());
			if(image != null)
			{
				DMImageDescription imageDesc = image.GetImageDescription();
				point.X = Math.Min(point.X, (int)(imageDesc.GetDimDescription(0).NumberOfElements-1));
				point.Y = Math.Min(point.Y, (int)(imageDesc.GetDimDescription(1).NumberOfElements-1));
				image.Dispose();
			}
			m_PositionEntry.Set(point);
			// Publishes the new position through SubjectManager so that observers of the entry,
			// this decorator included, can react.
			SubjectManager.Update();
		}

		public override void FillContextMenu(RALVONOContextMenu contextMenu)
		{
			VelmeTro.SubControls.MenuCommand mc = new VelmeTro.SubControls.MenuCommand();
			mc.Text = "Hide Crosshair";
			mc.Click += new EventHandler(mcHideCrosshair_Click);
			contextMenu.MenuCommands.Add(mc);

		}
		/// <summary>
		/// The crosshair stays hidden until the next left press that OnMouseDown accepts.
		/// </summary>
		private void mcHideCrosshair_Click(object sender, EventArgs e)
		{
			m_bShowCrosshair = false;
			m_AssociatedControl.Invalidate();
			m_AssociatedControl.Update();
		}
	}
}
