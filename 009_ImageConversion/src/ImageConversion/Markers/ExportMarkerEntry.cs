using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ImageConversion.Markers
{
	/// <summary>
	/// ExportMarkerEntry can be derived to perform different actions on the Graphics object g.
	/// It also holds information about relative position of the marker in the client area.
	/// </summary>
	public class ExportMarkerEntry : IDisposable
	{
		protected Point			m_location;
		protected Size			m_size;
		protected Color			m_color;
		protected Color			m_backColor;
		protected int			m_fontSize = 12;

		protected MarkerEntryDockingLocations m_dockingLocation;
		/// <summary>
		/// Kept in step with m_dockingLocation by the MarkerEntryDockingLocation setter.
		/// </summary>
		protected IExportMarkerLocation m_dockPositioner;

		public ExportMarkerEntry() {
			// Set through the property so a positioner always exists after construction.
			this.MarkerEntryDockingLocation = MarkerEntryDockingLocations.BottomMiddle;
			m_color = System.Drawing.Color.White;
		}

		#region properties
		#region PositionerType
		public MarkerEntryDockingLocations MarkerEntryDockingLocation
		{
			get { return m_dockingLocation; }
			set {
				m_dockingLocation = value;
				// A value not listed here keeps the previous positioner.
				switch (value) {
					case MarkerEntryDockingLocations.TopLeft:
						m_dockPositioner = new TopLeftDocker();
						break;
					case MarkerEntryDockingLocations.TopMiddle:
						m_dockPositioner = new TopMiddleDocker();
						break;
					case MarkerEntryDockingLocations.TopRight:
						m_dockPositioner = new TopRightDocker();
						break;
					case MarkerEntryDockingLocations.BottomLeft:
						m_dockPositioner = new BottomLeftDocker();
						break;
					case MarkerEntryDockingLocations.BottomMiddle:
						m_dockPositioner = new BottomMiddleDocker();
						break;
					case MarkerEntryDockingLocations.BottomRight:
						m_dockPositioner = new BottomRightDocker();
						break;
				}
			}
		}
		#endregion
		#region location
		public System.Drawing.Point Location
		{
			get { return m_location; }
			set { m_location = value; }
		}
		#endregion
		#region Color & backColor
		public Color Color
		{
			get { return m_color; }
			set { m_color = value; }
		}

		public Color BackColor
		{
			get { return m_backColor; }
			set { m_backColor = value; }
		}
		#endregion
		#region FontSize
		/// <summary>
		/// Size in points of the marker's text. The scale bar sizes its labels after its own
		/// width instead.
		/// </summary>
		public int FontSize
		{
			get { return m_fontSize; }
			set { m_fontSize = value; }
		}
		#endregion
		#endregion

		/// <summary>
		/// The base entry draws nothing; derived markers must override Draw.
		/// </summary>
		public virtual void Draw( Graphics g )
		{
			throw new NotImplementedException();
		}

		public virtual void Dispose()
		{
		}
	}

	internal class Docker {
		/// <summary>
		/// Distance in pixels kept from the canvas edges.
		/// </summary>
		protected int m_margin = 5;
	}

	/// <summary>
	/// Calculates the DockedLocation at the top left corner, keeping a margin from the left and top.
	/// </summary>
	internal class TopLeftDocker : Docker, IExportMarkerLocation
	{
		#region IExportMarkerLocation Members
		public Point Calculate(SizeF stringSize, SizeF ClientArea)
		{
			// Both sizes are ignored; the corner position is fixed.
			return new Point(m_margin, m_margin);
		}
		#endregion
	}

	/// <summary>
	/// Calculates the DockedLocation for a Marker at the top of the canvas.
	/// </summary>
	internal class TopMiddleDocker : Docker, IExportMarkerLocation
	{
		#region IExportMarkerLocation Members
		public Point Calculate(SizeF stringSize, SizeF ClientArea)
		{
			// The cast applies before the integer halving; e.g. width 200, text 51.5 gives
			// (int)148.5 = 148, and 148 / 2 = 74.
			int x = (int)(ClientArea.Width - stringSize.Width) / 2;
			return new Point(x, m_margin);
		}
		#endregion
	}

	/// <summary>
	/// Calculates the DockedLocation for a Marker at the top right corner of the canvas.
	/// </summary>
	internal class TopRightDocker : Docker, IExportMarkerLocation
	{
		#region IExportMarkerLocation Members
		public Point Calculate(SizeF stringSize, SizeF ClientArea)
		{
			// Right-aligned with the margin; e.g. width 200, text 50 gives x = 145. The y value 5
			// matches the default margin.
			int x = (int)(ClientArea.Width - stringSize.Width) - m_margin;
			return new Point(x, 5);
		}
		#endregion
	}
}
