using System;
using System.Drawing;
using System.Windows.Forms;

using SoftwarePatterns;
using CommonDataStructures;
using TaldeVel;
using GUISubject;

namespace LASLife.Viewer.Decorator
{
	/// <summary>
	/// Marks the GIST events of the shown frame with small circles over an image display. The
	/// events are x and y in image pixels, one pair after the other; null or an empty list marks
	/// nothing.
	/// </summary>
	public class DecoratorGISTEvents : BDecorator
	{
		#region Members
		private const int m_nMarkerRadius = 3;

		private IObserver m_Observer = null;
		private ITSubjectEntry<int> m_CurrentImageID;
		private ITSubjectEntry<double[]> m_Events;
		private ScaleTransform m_ImageToScreenTransformation = new ScaleTransform();
		#endregion

		#region Construction and destruction
		public DecoratorGISTEvents(Control associatedControl, ITSubjectEntry<int> currentImageID, ITSubjectEntry<double[]> events) : base(associatedControl)
		{
			m_CurrentImageID = currentImageID;
			m_Events = events;

			m_Observer = SubjectManager.CreateObserver("DecoratorGISTEvents");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register(m_CurrentImageID);
			m_Observer.Register(m_Events);

			m_ImageToScreenTransformation.YStart = EnumYOrigin.Top;
			InitializeTransformationWorldCoords();
			if (m_AssociatedControl is ViewerDisplayImage)
			{
				OnVisibleRectChanged(this, ((ViewerDisplayImage)m_AssociatedControl).VisibleRectangle);
			}
		}

		public override void Dispose()
		{
			base.Dispose();

			if (m_Observer != null)
			{
				m_Observer.UpdateEvent -= new ObserverUpdateHandler(OnUpdateObserver);
				m_Observer.Dispose();
				m_Observer = null;
			}
		}
		#endregion

		#region Event handlers
		public override void OnDecoratorPaint(object sender, Graphics g)
		{
			double[] events = m_Events.Get();
			if (events == null)
			{
				return;
			}

			using (Pen pen = new Pen(Color.Yellow, 1.0f))
			{
				for (int i = 0; i + 1 < events.Length; i += 2)
				{
					// Half a pixel puts the marker on the pixel centre.
					PointF point = m_ImageToScreenTransformation.TransWorldToScreen(new PointF((float)events[i] + 0.5f, (float)events[i + 1] + 0.5f));
					g.DrawEllipse(pen, point.X - m_nMarkerRadius, point.Y - m_nMarkerRadius, 2 * m_nMarkerRadius, 2 * m_nMarkerRadius);
				}
			}
		}

		public override void OnVirtualRectChanged(object sender, Rectangle virtualRect)
		{
			SetDrawingArea(virtualRect, ((ViewerDisplayImage)m_AssociatedControl).VisibleRectangle.Location);
		}

		public override void OnVisibleRectChanged(object sender, Rectangle visibleRect)
		{
			SetDrawingArea(((ViewerDisplayImage)m_AssociatedControl).VirtualRectangle, visibleRect.Location);
		}

		private void OnUpdateObserver(object sender, EventArgs e)
		{
			if (m_Observer.HasEntryChanged(m_CurrentImageID))
			{
				InitializeTransformationWorldCoords();
			}
			m_AssociatedControl.Invalidate();
			m_AssociatedControl.Update();
		}
		#endregion

		#region Private methods
		/// <summary>
		/// The world coordinates are the frame of the current image in pixels.
		/// </summary>
		private void InitializeTransformationWorldCoords()
		{
			DMImage image = DataManager.RetrieveImage(m_CurrentImageID.Get());
			if (image != null)
			{
				m_ImageToScreenTransformation.WorldCoordinates = new Rectangle(0, 0, image.FrameRectangle.Width, image.FrameRectangle.Height);
				image.Dispose();
			}
		}

		/// <summary>
		/// The drawing area is the scaled image, moved by the scroll position of the display.
		/// </summary>
		private void SetDrawingArea(Rectangle virtualRect, Point visibleLocation)
		{
			Rectangle rect = virtualRect;
			rect.X = -visibleLocation.X;
			rect.Y = -visibleLocation.Y;
			m_ImageToScreenTransformation.DrawingArea = rect;
		}
		#endregion
	}
}
