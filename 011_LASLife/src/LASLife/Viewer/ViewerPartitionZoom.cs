using System;
using System.Drawing;
using System.Windows.Forms;
using SoftwarePatterns;
using VelmeTro.Drawing;
using VelmeTro.Win32;
using VelmeTro.GUI;

namespace LASLife.Viewer{

	/// <summary>
	/// Shows a display image scaled to fit its area, with scrollbars when the zoomed image is
	/// larger, and keeps it in step with the shared zoom subject.
	/// </summary>
	public class ViewerPartitionZoom : ViewerPartitionAspectRatio{

		private ViewerDisplayImage m_ChildDisplay;
		private IObserver m_Observer;
		private ViewerButtonsZoom.SubjectNode m_ZoomSubject;
		private double m_FullsizeFactor = 1.0;
		private double m_HScrollFactor = 1.0;
		private double m_VScrollFactor = 1.0;
		private VelmeTro.GUI.LMSHScrollBar m_HScrollbar;
		private VelmeTro.GUI.LMSVScrollBar m_VScrollbar;
		private VelmeTro.Drawing.LMSBufferedPanel m_DisplayCarrierPanel;

		/// <summary>
		/// The zoom subject is shared with the zoom buttons, so changes made there reach this panel
		/// through the observer registered below.
		/// </summary>
		public ViewerPartitionZoom( uint channelMask, ViewerDisplayImage childDisplay, ViewerButtonsZoom.SubjectNode zoomSubject):
		base( childDisplay , channelMask){
			BackColor = Color.Black;
			
			// Get the channel-independent Zoom-Subject.
			m_ZoomSubject = zoomSubject;
			
			// Store the child display.
			m_ChildDisplay = childDisplay;
			m_ChildControl = m_ChildDisplay;

			// Create an observer.
			m_Observer = SubjectManager.CreateObserver( "ViewerPartitionZoom");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register( m_ZoomSubject);

			// Create Scrollbars.
			m_HScrollbar = new VelmeTro.GUI.LMSHScrollBar();
			m_HScrollbar.Scroll += new ScrollEventHandler(OnHScroll);
			m_HScrollbar.Minimum = 0;
			// Placeholder range only; ApplyZoom replaces Maximum with the zoomed image size plus a
			// small margin.
			m_HScrollbar.Maximum = 200; // >= 100 scroll-size (at minimum zoom,
                                     // image-size is equal to view-size).
			m_HScrollbar.Hide();

			m_VScrollbar = new VelmeTro.GUI.LMSVScrollBar();
			m_VScrollbar.Scroll += new ScrollEventHandler(OnVScroll);
			m_VScrollbar.Minimum = 0;
			m_VScrollbar.Maximum = 200; // >= 100 scroll-size (at minimum zoom,
                                     // image-size is equal to view-size).
			m_VScrollbar.Hide();

			// Create a BufferedPanel to avoid flicker when repositioning the image and resizing the parent control.
			m_DisplayCarrierPanel = new VelmeTro.Drawing.LMSBufferedPanel();

			// Scrollbars share the carrier panel with the display so both are positioned in
			// carrier-panel coordinates.
			m_DisplayCarrierPanel.Controls.Add( m_ChildDisplay);
			m_DisplayCarrierPanel.Controls.Add( m_HScrollbar);
			m_DisplayCarrierPanel.Controls.Add( m_VScrollbar);

			// Scrollbars have to be in front of the display.
			m_HScrollbar.BringToFront();
			m_VScrollbar.BringToFront();

			// NaturalSize is read only after the child is placed, so layout code can treat a size
			// of at most 1 as no image yet.
			m_NaturalSize = childDisplay.NaturalSize;
			Controls.Add( m_DisplayCarrierPanel);
		}
		#region Dispose
		/// <summary>
		/// Controls are cleared before the carrier panel is disposed, so the child display is
		/// detached rather than disposed with it.
		/// </summary>
		protected override void Dispose( bool disposing){
			m_ChildDisplay = null;

			if (m_DisplayCarrierPanel != null)
			{
				// remove the display-control.
				m_DisplayCarrierPanel.Controls.Clear();

				// clean up the buffered-panel.
				m_DisplayCarrierPanel.Dispose();
				m_DisplayCarrierPanel = null;
			}

			// Dispose observer.
			if (m_Observer != null){
				m_Observer.Dispose();
				m_Observer = null;
			}

			// Dispose scrollbar objects.
			if (m_HScrollbar != null){
				m_HScrollbar.Scroll -= new ScrollEventHandler(OnHScroll);
				m_HScrollbar.Dispose();
				m_HScrollbar = null;
			}
			if (m_VScrollbar != null){
				m_VScrollbar.Scroll -= new ScrollEventHandler(OnVScroll);
				m_VScrollbar.Dispose();
				m_VScrollbar = null;
			}

			base.Dispose(disposing);
		}
		#endregion

		public ViewerDisplayImage ChildDisplay{
			get{return m_ChildDisplay;}
		}

		/// <summary>
		/// Sets the fit-to-window factor and reapplies zoom; changing sizes inside may re-enter
		/// this method, which the flag blocks.
		/// </summary>
		public override void RepositionChildControl()
		{
			if (m_bRepositioningChildControl)
			{
				// exit: we are already in RepositionChildControl.
				return;
			}

			// Avoid recursion.
			m_bRepositioningChildControl = true; 

			try
			{

				this.SuspendLayout();
				m_DisplayCarrierPanel.SuspendLayout();

				// Adjust the size and location of the m_DisplayCarrierPanel.
				Rectangle bounds = Rectangle.Inflate( base.ClientRectangle, -m_Margin, -m_Margin);
				m_DisplayCarrierPanel.Size = bounds.Size;
				m_DisplayCarrierPanel.Location = bounds.Location;

				// Without a real image, a 1-pixel natural size would give a meaningless fit
				// factor, so layout stops here.
				if ( m_ChildDisplay.NaturalSize.Width > 1 || m_ChildDisplay.NaturalSize.Height > 1)
				{
					// update the m_FullSizeFactor and perform automatic fit to window, when image size has changed.
					double horizontalFactor = (double) m_DisplayCarrierPanel.ClientSize.Width / m_ChildDisplay.NaturalSize.Width;
					// Example: a 400x300 client area and an 800x400 image give factors 0.5 and
					// 0.75; the smaller, 0.5, makes the whole image fit.
					double verticalFactor = (double) m_DisplayCarrierPanel.ClientSize.Height / m_ChildDisplay.NaturalSize.Height;
					double factor = Math.Min( horizontalFactor, verticalFactor);
					// A zero factor (collapsed panel) is rejected so it can never become the base
					// scale for zoom.
					if ( factor != m_FullsizeFactor && factor > 0)
					{
						// update the m_FullsizeFactor.
						m_FullsizeFactor = factor;

						// reset the zoom-coordinates to (0.5, 0.5) and factor to 1.
						m_ZoomSubject.Coordinates.Set( new PointF( 0.5f, 0.5f));
						// A new fit factor means the image or area changed, so the view resets to
						// a centred fit-to-window.
						m_ZoomSubject.RelativeFactor.Set( 1.0);
					}

					// Update zoom parameters.
					ApplyZoom();
					// ApplyZoom must run first: the coordinates are mapped using the VirtualSize
					// and VisibleSize it sets.
					ApplyZoomCoordinates();

					// Update observer.
					SubjectManager.Update( m_Observer);
				}

				m_DisplayCarrierPanel.ResumeLayout();
				this.ResumeLayout();
			}
			catch( Exception)
			{
				// Ingnore!
			}
			finally
			{
				// We are out of RepositionChildControl.
				m_bRepositioningChildControl = false;
			}
		}

		// Update related to ZoomSubject.
		private void OnUpdateObserver(object sender, EventArgs e)
		{
			// Hide display.
			m_ChildDisplay.Hide();

			// Update zoom parameters.
			if ( m_Observer.HasEntryChanged( m_ZoomSubject.RelativeFactor) ||
				m_Observer.HasEntryChanged( m_ZoomSubject.OneToOne))
			{
				// VirtualSize is recomputed only when the factor or 1:1 mode changed; a change of
				// coordinates alone needs just the repositioning below.
				ApplyZoom();
			}
			ApplyZoomCoordinates();

			// Associate change to display.
			m_ChildDisplay.Show();
		}

		private void OnHScroll(object sender, ScrollEventArgs e)
		{
			// Update the display
			Rectangle rect = m_ChildDisplay.VisibleRectangle;
			// Scrollbar values are in virtual pixels, so they serve directly as the visible
			// rectangle offset.
			rect.X = m_HScrollbar.Value;
			m_ChildDisplay.VisibleRectangle = rect;

			// Do paint events.
			WindowsAPI.DoPaintEvents();

			// Update all entries.
			m_ZoomSubject.Coordinates.Set( ComputeNormalizedZoomCenter());
			// Publishes the new centre so other observers follow this scroll.
			SubjectManager.Update( m_Observer);
		}

		private void OnVScroll(object sender, ScrollEventArgs e)
		{
			// Update the display
			Rectangle rect = m_ChildDisplay.VisibleRectangle;
			rect.Y = m_VScrollbar.Value;
			m_ChildDisplay.VisibleRectangle = rect;

			// Do paint events.
			WindowsAPI.DoPaintEvents();

			// Update all entries.
			m_ZoomSubject.Coordinates.Set( ComputeNormalizedZoomCenter());
			SubjectManager.Update( m_Observer);
		}

		/// <summary>
		/// Returns the centre of the visible area as a fraction of the virtual size, 0..1. Example:
		/// X 200, width 400, virtual 1600 gives (200+200)/1600 = 0.25.
		/// </summary>
		private PointF ComputeNormalizedZoomCenter( )
		{
			// Set coordinates.
			PointF coordinates = new PointF(m_ChildDisplay.VisibleRectangle.X +
				(m_ChildDisplay.VisibleRectangle.Width/2),
				m_ChildDisplay.VisibleRectangle.Y +
				(m_ChildDisplay.VisibleRectangle.Height/2));

			// Normalize
			coordinates.X = coordinates.X / m_ChildDisplay.VirtualSize.Width;
			coordinates.Y = coordinates.Y / m_ChildDisplay.VirtualSize.Height;
			return coordinates;
		}

		/// <summary>
		/// Derives the virtual size from natural size, fit factor and relative factor, then lays
		/// out the display and scrollbars.
		/// </summary>
		private void ApplyZoom()
		{
			// Determine 1.0 multiplier.
			double factor1_0 = (double)m_ZoomSubject.RelativeFactor.Get();

			// Matches the guard in RepositionChildControl: no image, no layout.
			if (m_ChildDisplay.NaturalSize.Width < 2)
			{
				return;
			}

			// Automatically adapt width and height so that
			// aspect-ratio = 1 in natural coord , even if Non-Square Pixels are used.
			int nWidth = m_ChildDisplay.NaturalSize.Width;
			int nHeight = m_ChildDisplay.NaturalSize.Height;
			if (m_ZoomSubject.OneToOne.Get() == false)
			{
				// In 1:1 mode the natural size is kept; otherwise it is scaled and rounded.
				// Example: 1024 * 0.5 * 2.0 + 0.5 gives 1024.
				nWidth = (int)(((double)nWidth * m_FullsizeFactor * factor1_0) + 0.5);
				nHeight = (int)(((double)nHeight * m_FullsizeFactor* factor1_0) + 0.5);
			}

			// Set virtual size of display.
			m_ChildDisplay.VirtualSize = new Size( nWidth, nHeight);

			// Determine visible size of image display.
			Size visibleSize = m_DisplayCarrierPanel.ClientSize;
			// The display never shows more than the virtual image, so small images leave a margin
			// to align into.
			visibleSize.Width = Math.Min( visibleSize.Width, nWidth);
			visibleSize.Height = Math.Min( visibleSize.Height, nHeight);

			// Determine location of m_ChildDisplay.
			Point loc = new Point( 0, 0);
			// Without an eLeft or eRight flag, the image is centred horizontally.
			if ( visibleSize.Width < m_DisplayCarrierPanel.ClientSize.Width)
			{
				if ( (m_ChildControlAlignment & EChildControlAlignment.eRight) != 0)
				{
					loc.X = m_DisplayCarrierPanel.ClientSize.Width - visibleSize.Width;
				}
				else if ( (m_ChildControlAlignment & EChildControlAlignment.eLeft) == 0)
				{
					loc.X = (m_DisplayCarrierPanel.ClientSize.Width - visibleSize.Width) / 2;
				}
			}
			if ( visibleSize.Height < m_DisplayCarrierPanel.ClientSize.Height)
			{
				if ( (m_ChildControlAlignment & EChildControlAlignment.eBottom) != 0)
				{
					loc.Y = m_DisplayCarrierPanel.ClientSize.Height - visibleSize.Height;
				}
				else if ( (m_ChildControlAlignment & EChildControlAlignment.eTop) == 0)
				{
					loc.Y = (m_DisplayCarrierPanel.ClientSize.Height - visibleSize.Height) / 2;
				}
			}

			// Manage scrollbars.
			m_HScrollbar.Visible = nWidth > (int)(1.01*m_DisplayCarrierPanel.ClientSize.Width);
			m_VScrollbar.Visible = nHeight > (int)(1.01*m_DisplayCarrierPanel.ClientSize.Height);
			if ( m_HScrollbar.Visible == true)
			{
				// Avoid view of the ImageDisplayWindow being overlapped by the HScrollBar.
				if ( this.Size.Height - m_HScrollbar.Height - Margin*2 < visibleSize.Height)
				{
					visibleSize.Height -= m_HScrollbar.Height;
				}
			}
			// Each scrollbar's length follows the visible extent left after the other scrollbar's
			// space is taken.
			m_VScrollbar.Height = visibleSize.Height;
			if (m_VScrollbar.Visible == true)
			{
				// Avoid view of the ImageDisplayWindow being overlapped by the VScrollBar.
				if ( this.Size.Width - m_VScrollbar.Width - Margin*2 < visibleSize.Width)
				{
					visibleSize.Width -= m_VScrollbar.Width;
				}
			}
			m_HScrollbar.Width = visibleSize.Width;

			// Update visible size of image display.
			// Note: VisibleSize change triggers call to m_Observer.Update();
			m_ChildDisplay.Location = loc;
			// Location and VisibleSize are set before the scrollbar ranges, which use the final
			// visible size.
			m_ChildDisplay.VisibleSize = visibleSize;

			// Set scrollbars parameters.
			m_HScrollbar.Location = new Point( 0, this.Size.Height - m_HScrollbar.Height - Margin*2);
			// Maximum is the virtual size plus one scaled pixel, with LargeChange equal to the
			// visible span.
			m_HScrollbar.Maximum = nWidth + (int) (1 * m_FullsizeFactor * factor1_0);
			m_HScrollbar.LargeChange = visibleSize.Width;
			m_VScrollbar.Location = new Point( this.Size.Width - m_VScrollbar.Width - Margin*2, 0);
			m_VScrollbar.Maximum = nHeight + (int) (1 * m_FullsizeFactor * factor1_0);
			m_VScrollbar.LargeChange = visibleSize.Height;
		}

		/// <summary>
		/// Places the visible rectangle so the normalized zoom coordinates sit at its centre,
		/// clamped to the image.
		/// </summary>
		private void ApplyZoomCoordinates()
		{
			// Determine top/left corner from zoom coordinates.
			PointF zoomOrigin = m_ZoomSubject.Coordinates.Get();

			Point pos = new Point();
			// Example: centre 0.5, virtual width 2000, visible 800: (int)(1000.5) - 400 = 600.
			pos.X = (int)(zoomOrigin.X * m_ChildDisplay.VirtualSize.Width + 0.5) - m_ChildDisplay.VisibleSize.Width/2;
			pos.Y = (int)(zoomOrigin.Y * m_ChildDisplay.VirtualSize.Height + 0.5) - m_ChildDisplay.VisibleSize.Height/2;

			pos.X = Math.Max( 0, pos.X);
			pos.Y = Math.Max( 0, pos.Y);
			// The lower clamp runs first, so when the image is smaller than the view the upper
			// clamp wins and can leave a negative offset.
			pos.X = Math.Min( pos.X, m_ChildDisplay.VirtualSize.Width - m_ChildDisplay.VisibleSize.Width);
			pos.Y = Math.Min( pos.Y, m_ChildDisplay.VirtualSize.Height - m_ChildDisplay.VisibleSize.Height);

			// Set top/left corner.
			Rectangle visRect = m_ChildDisplay.VisibleRectangle;
			visRect.Location = pos;
			m_ChildDisplay.VisibleRectangle = visRect;

			// Update scrollbars.
			m_HScrollbar.Value = Math.Max( m_HScrollbar.Minimum, (int)(m_HScrollbar.Maximum * zoomOrigin.X + 0.5) - m_HScrollbar.LargeChange/2);
			m_VScrollbar.Value = Math.Max( m_VScrollbar.Minimum, (int)(m_VScrollbar.Maximum * zoomOrigin.Y + 0.5) - m_VScrollbar.LargeChange/2);
		}
	}
}
