/*
 * Draws a round filter wheel: a large circle with a hub and a ring of numbered smaller circles,
 * one per filter, and lets the user pick a filter with a left click. Setting FilterCount rebuilds
 * the list of Filter objects. CreateFilterWheel, which also runs on every resize, computes each
 * circle's path and hit-test region from the client size. OnPaint draws from those stored paths
 * and colours the filter whose Index equals SelectedIndex differently. Clicks and cursor changes
 * test the mouse point against each filter's region. A changed selection repaints at once and
 * raises SelectedIndexChanged.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace LASLife.Controls
{
	public class FilterWheelControl : System.Windows.Forms.UserControl
	{
		//define events
		public event EventHandler SelectedIndexChanged;

		/// <summary>
		/// Holds one filter's geometry and display state. Path is what gets painted, and m_Region,
		/// built from the same path, is what mouse clicks and moves are tested against.
		/// </summary>
		public class Filter : IDisposable
		{
			public System.Drawing.Color TextColor;
			public System.Drawing.Color BackColor;

			public string Text;
			public Region m_Region;
			public System.Drawing.Drawing2D.GraphicsPath Path;
			public bool Active;
			public int Index;
			public Filter()
			{
				BackColor = Color.Black;
			}
			/// <summary>
			/// Disposes the previous region before building a new one from the path, so repeated
			/// wheel rebuilds release the old regions.
			/// </summary>
			public void FillRegion(System.Drawing.Drawing2D.GraphicsPath path)
			{
				Path = path;
				if (m_Region != null)
					m_Region.Dispose();
				m_Region = new Region(path);
			}

			#region IDisposable Members

			public void Dispose()
			{
				if (m_Region != null)
					m_Region.Dispose();
			}

			#endregion
		}
		//wheel
		private int m_FilterCount;
		private Region m_WheelRegion = null;
		private Color m_cOuterCirleBorder = Color.White;
		private Color m_cInnerCircleBorder = Color.White;
		private Color m_cText = Color.White;
		private Color m_cWheelBackColor = Color.WhiteSmoke;
		/// <summary>
		/// Outline of the whole wheel, rebuilt by CreateFilterWheel. OnPaint uses it for the
		/// shadow, fill, border and hub position.
		/// </summary>
		System.Drawing.Drawing2D.GraphicsPath m_PathWheel = null;
		/// <summary>
		/// Filters in index order: list position, Index and the shown number minus one all agree.
		/// </summary>
		private ArrayList m_FilterList = new ArrayList();
		/// <summary>
		/// Passed to CreateEllipse as the wheel's full width and height, so the drawn circle's
		/// radius is half this value; OnResize recomputes it.
		/// </summary>
		private int m_RadiusWheel = 100;
		/// <summary>
		/// Index of the active filter. It is not limited to FilterCount, and when it is out of
		/// range no filter is drawn as active.
		/// </summary>
		private int m_SelectedIndex = 0;

		private System.Drawing.Font m_PrivateFont;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Constructor
		/// </summary>
		public FilterWheelControl()
			: base()
		{
			ResizeRedraw = true;
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
				ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

			// Builds the default five filters through the property setter, which also lays out the
			// wheel.
			FilterCount = 5;

			InitializeComponent();

			m_PrivateFont = new System.Drawing.Font("Arial", 10, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		}
		protected override void OnParentBackColorChanged(EventArgs e)
		{
			base.OnParentBackColorChanged(e);

			if (Parent != null)
			{
				BackColor = Parent.BackColor;
			}
		}
		/// <summary>
		/// While the control has a parent, any background colour set directly is replaced with the
		/// parent's. The nested assignment stops once both colours match, because setting an equal
		/// colour raises no further change event.
		/// </summary>
		protected override void OnBackColorChanged(EventArgs e)
		{
			base.OnBackColorChanged(e);

			if (Parent != null)
			{
				BackColor = Parent.BackColor;
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);

			if (e.Button == MouseButtons.Left)
			{
				foreach (Filter filter in m_FilterList)
				{
					if (filter.m_Region.IsVisible(new Point(e.X, e.Y)))
					{
						// This goes through the SelectedIndex setter, so clicking the filter that
						// is already selected raises no event.
						SelectedIndex = filter.Index;
					}
				}
			}
		}
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			bool selectedFilter = false;
			foreach (Filter filter in m_FilterList)
			{
				if (filter.m_Region.IsVisible(new Point(e.X, e.Y)))
				{
					selectedFilter = true;
				}
			}
			// The cursor is a hand over any filter circle and the default elsewhere, including the
			// empty area of the wheel.
			if (selectedFilter)
				Cursor = Cursors.Hand;
			else
				Cursor = Cursors.Default;
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// Leaves 5 pixels on each side of the shorter client dimension. A 200 by 150 client
			// gives 140, a circle 140 pixels across centred at (100, 75).
			m_RadiusWheel = Math.Min(ClientRectangle.Width-10, ClientRectangle.Height - 10);
			CreateFilterWheel();
		}
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

			//we use a centered stringformat object
			StringFormat s = new StringFormat();
			s.LineAlignment = StringAlignment.Center;
			s.Alignment = StringAlignment.Center;

			//draw the background shadow
			VelmeTro.Drawing.Shadow wheelShadow = new VelmeTro.Drawing.Shadow(m_PathWheel, VelmeTro.Drawing.Shadow.ShadowStyle.OuterGlow);
			wheelShadow.DarkOffset = 2; //the size of the shadow
			wheelShadow.LightOffset = 4;
			wheelShadow.Enabled = this.Enabled;
			wheelShadow.Render(g); //draw the shadow

			//draw background
			Brush backgroundBrush = new SolidBrush(VelmeTro.General.LMSColor.GrayWhite);
			g.FillPath(backgroundBrush, m_PathWheel);
			backgroundBrush.Dispose();

			//draw the border
			using (Pen borderPen = new Pen(m_cOuterCirleBorder, 2))
				g.DrawPath(borderPen, m_PathWheel);

			// The hub centre comes from the wheel path's bounds, so it stays aligned with the
			// drawn circle.
			RectangleF wheelBound = m_PathWheel.GetBounds();
			float wheelCenterX = wheelBound.Left + (wheelBound.Right - wheelBound.Left) / 2;
			float wheelCenterY = wheelBound.Top + (wheelBound.Bottom - wheelBound.Top) / 2;
			// The hub diameter is 7.5 percent of the wheel width, rounded by Convert.ToInt32 to
			// the nearest integer with ties to even. A 140-pixel wheel gives 10.5, which becomes
			// 10.
			float r = Convert.ToInt32((wheelBound.Width * 0.075));

			//center of wheel
			using (Brush hubBrush = new SolidBrush(VelmeTro.General.LMSColor.AgateGray))
				g.FillEllipse(hubBrush, wheelCenterX - r / 2, wheelCenterY - r / 2, r, r);

			//draw all the filters
			foreach (Filter filter in m_FilterList)
			{
				//active or not active?
				Color col = VelmeTro.General.LMSColor.BlackBlue;
				Color gradcol = VelmeTro.General.LMSColor.Black;
				if (filter.Active)
				{
					col = VelmeTro.General.LMSColor.CoralRed;
					gradcol = VelmeTro.General.LMSColor.RedBrown;
				}

				//draw the background shadow
				VelmeTro.Drawing.Shadow shadow = new VelmeTro.Drawing.Shadow(filter.Path, VelmeTro.Drawing.Shadow.ShadowStyle.OuterGlow);
				shadow.Enabled = this.Enabled;
				shadow.Render(g); //draw the shadow

				Brush b = new SolidBrush(col);
				g.FillPath(b, filter.Path);
				b.Dispose();
				using (Pen innerPen = new Pen(ColorInnerCirleBorder, 1))
					g.DrawPath(innerPen, filter.Path);

				// The text size is 30 percent of the filter circle's width, with a floor of 1
				// point so a tiny circle still gets a valid font. A 26-pixel circle gives 7.8
				// points.
				Font f = new Font(this.Font.FontFamily, Math.Max(1f,filter.Path.GetBounds().Width * 0.3f)); //filter text

				//colored text
				using (Brush textBrush = new SolidBrush(ColorText))
					g.DrawString(filter.Text, f, textBrush, filter.Path.GetBounds(), s);
				f.Dispose();
			}
			s.Dispose();
		}

		private void CreateFilterWheel()
		{
			Graphics g = CreateGraphics();
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			g.Dispose();

			// The bold private font becomes the control font, and OnPaint takes its font family
			// from it.
			this.Font = m_PrivateFont;
			// With no filters, nothing is rebuilt and the old wheel path is left in place.
			if (m_FilterList.Count == 0)
				return;

			//cleanup
			if (m_PathWheel != null)
				m_PathWheel.Dispose();
			if (m_WheelRegion != null)
				m_WheelRegion.Dispose();

			ArrayList pieRegions = new ArrayList();

			//wheel
			PointF[] ellipse = CreateEllipse(new PointF((ClientRectangle.Width / 2), ClientRectangle.Height / 2),
				m_RadiusWheel, m_RadiusWheel);
			m_PathWheel = new System.Drawing.Drawing2D.GraphicsPath();
			m_PathWheel.AddPolygon(ellipse);

			m_WheelRegion = new Region(m_PathWheel);

			// Circle paths come back in the same order as m_FilterList, so list position i gets
			// path i.
			pieRegions = CreateInnerCircles(m_FilterList.Count, m_RadiusWheel, new PointF(
				(int)(ClientRectangle.Width / 2), (int)(ClientRectangle.Height / 2)));
			for (int a = 0; a < m_FilterList.Count; a++)
			{
				Filter filter = (Filter)m_FilterList[a];
				System.Drawing.Drawing2D.GraphicsPath pieRegion = null;

				pieRegion = (System.Drawing.Drawing2D.GraphicsPath)pieRegions[a];

				filter.Path = pieRegion;
				filter.TextColor = Color.Gray;

				filter.FillRegion(pieRegion);
				// Labels are one-based: the filter with Index 0 shows "1".
				filter.Text = (a + 1).ToString();
			}
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);

		}
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion

		#region CreateEllipse
		/// <summary>
		/// Erstellt eine Ellipse als Punkt-Array
		/// </summary>
		protected static PointF[] CreateEllipse(PointF Center, float width, float height)
		{
			// A fixed 100 points trace the ellipse. Dividing by l - 1 makes the last angle exactly
			// 2π, so the final point repeats the first and closes the outline.
			const int l = 100;
			PointF[] r = new PointF[l]; //100 gradpunkte
			for (int a = 0; a < l; a++)
			{
				double alpha = (a * (2 * Math.PI)) / (l - 1);
				// The width and height are full diameters and are halved here into radii.
				r[a].X = Center.X + (width / 2) * (float)Math.Cos(alpha);
				r[a].Y = Center.Y + (height / 2) * (float)Math.Sin(alpha);
			}
			return r;
		}
		#endregion



		#region CreatePie
		/// <summary>
		/// Erstellt alle Kreise für die Filterdarstellung
		/// </summary>
		protected System.Collections.ArrayList CreateInnerCircles(int count, float Radius, System.Drawing.PointF Center)
		{
			double x, y;

			int offset = 0;
			System.Drawing.PointF[] p = new System.Drawing.PointF[count];
			System.Collections.ArrayList Regions = new System.Collections.ArrayList();
			// The circle diameter, passed to CreateEllipse as its width, is the smaller of
			// Radius·sin(π/2n) and Radius/3 − 20. For n = 5 and Radius 140 these are about 43.3
			// and 26.7, so each circle is 26.7 pixels across.
			double r = Math.Min(Radius * Math.Sin((Math.PI) / (2 * count)), Radius / 3 - 20); //Radius of Inner Circle
			
			// With four or fewer filters, the circles move 15 pixels closer to the centre.
			if (count <= 4)
			{
				offset = 15;
			}
			for (int i = 0; i < count; i++)
			{
				// The circles run clockwise from the top. i = 0 gives 2π + π/2, straight above the
				// centre. With five filters, i = 1 gives 18 degrees, up and to the right. y is
				// subtracted because screen y grows downward.
				double alpha = (count - i) * (Math.PI * 2 / count);
				// Circle centres lie Radius/3 − offset from the wheel centre, which is about 46.7
				// pixels for Radius 140 and five filters.
				x = Center.X + Math.Cos(alpha + Math.PI / 2) * (Radius / 3 - offset);
				y = Center.Y - Math.Sin(alpha + Math.PI / 2) * (Radius / 3 - offset);
				p[i] = new System.Drawing.PointF((float)x, (float)y);
				System.Drawing.Drawing2D.GraphicsPath circle = new System.Drawing.Drawing2D.GraphicsPath();
				circle.AddPolygon(CreateEllipse(new System.Drawing.PointF((float)x, (float)y), (float)r, (float)r));
				Regions.Add(circle);
			}

			return Regions;
		}
		#endregion




		#region SetColor
		/// <summary>
		/// Setzt Farbe des entsprechenden Filters
		/// </summary>
		/// <param name="index">Filterindex</param>
		/// <param name="cColor">Farbe</param>
		public void SetColor(int index, System.Drawing.Color cColor)
		{
			// An index outside the list is ignored without error.
			if (index < m_FilterList.Count && index >= 0)
			{
				Filter filter = (Filter)m_FilterList[index];				
				filter.BackColor = cColor;
			}
		}
		#endregion SetColor

		#region ClearFilterList
		/// <summary>
		/// Clears the private Filter List
		/// </summary>
		private void ClearFilterList()
		{
			// Disposes each filter's region before the filters are dropped.
			foreach (FilterWheelControl.Filter f in m_FilterList)
				if (f != null)
					f.Dispose();
			m_FilterList.Clear();
		}
		#endregion ClearFilterList

		#region ColorOuterCirleBorder
		/// <summary>
		/// Color of the outer circle border
		/// </summary>
		[Browsable(true)]
		public System.Drawing.Color ColorOuterCirleBorder
		{
			get
			{
				return m_cOuterCirleBorder;
			}
			set
			{
				m_cOuterCirleBorder = value;
				// Invalidate followed by Update repaints synchronously, so the new colour is shown
				// before the setter returns.
				this.Invalidate();
				this.Update();
			}
		}
		#endregion ColorOuterCirleBorder

		#region m_cInnerCircleBorder
		/// <summary>
		/// Color of the inner circle border
		/// </summary>
		[Browsable(true)]
		public Color ColorInnerCirleBorder
		{
			get
			{
				return m_cInnerCircleBorder;
			}
			set
			{
				m_cInnerCircleBorder = value;
				this.Invalidate();
				this.Update();
			}
		}
		#endregion m_cInnerCircleBorder

		#region m_cText
		/// <summary>
		/// Color of the Text in the Wheel
		/// </summary>
		[Browsable(true)]
		public Color ColorText
		{
			get
			{
				return m_cText;
			}
			set
			{
				m_cText = value;
				this.Invalidate();
				this.Update();
			}
		}
		#endregion m_cText

		#region WheelColor
		/// <summary>
		/// Color of the wheel
		/// </summary>
		public Color WheelColor
		{
			get
			{
				return m_cWheelBackColor;
			}
			set
			{
				m_cWheelBackColor = value;
				this.Invalidate();
				this.Update();
			}
		}
		#endregion WheelColor

		#region FilterCount
		/// <summary>
		/// Number of Filters that should be positioned on the wheel
		/// </summary>
		[Browsable(true)]
		public int FilterCount
		{
			get
			{
				return m_FilterCount;
			}
			set
			{
				// Any value rebuilds every filter from scratch, even an unchanged one. Zero or a
				// negative value leaves the list empty.
				m_FilterCount = value;

				//Update filter list                
				if (m_FilterList != null)
				{
					ClearFilterList();
					for (int a = 0; a < value; a++)
					{
						Filter f = new Filter();
						f.Index = a;
						// The new filters take their active state from the stored selection, which
						// is kept even when it lies beyond the new count.
						f.Active = (a == m_SelectedIndex);
						m_FilterList.Add(f);
					}
					CreateFilterWheel();
				}
				this.Invalidate();
				this.Update();
			}
		}
		#endregion FilterCount

		/// <summary>
		/// Current / Selected wheel filter
		/// </summary>
		public int SelectedIndex
		{
			get
			{
				return m_SelectedIndex;
			}
			set
			{
				// There is no range check: a value with no matching filter clears every active
				// flag but still raises the event.
				if (m_SelectedIndex != value)
				{
					m_SelectedIndex = value;
					foreach (Filter f in m_FilterList)
					{

						if (f.Index == m_SelectedIndex)
							f.Active = true;
						else
							f.Active = false;
					}
					this.Invalidate();
					this.Update();

					//fire event
					if (SelectedIndexChanged != null)
						SelectedIndexChanged(this, new EventArgs());
				}
			}
		}

	}
}
