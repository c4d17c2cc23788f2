using System;
using System.Windows.Forms;
using VelmeTro.GUI;


namespace ChartControl
{
	/// <summary>
	/// Maps a world range (initial vs visible min/max) onto a pixel drawing range driven by one
	/// scrollbar; only one of the two scrollbars is ever set, chosen by the constructor.
	/// </summary>
	public class ChartScrollManager: IDisposable
	{
		//can we zoom
		private bool						m_bEnableZoom = false;

		//virtual length of the draw area
		private double						m_VirtualLength = 0.0;

		/// <summary>
		/// World-coordinate bounds of the full data range; the visible pair below must lie inside
		/// them for scrolling to be offered.
		/// </summary>
		private double						m_wInitialMin;
		private double						m_wInitialMax ;
		/// <summary>
		/// Pixel start and end of the unzoomed draw area; their difference is the page size of the
		/// scrollbar.
		/// </summary>
		private float						m_pInitialStart;
		private float						m_pInitialEnd;

		private double						m_wVisibleMin;
		private double						m_wVisibleMax ;
		
		//new start point of drawing area
		private float						m_pCurStart;
		//new end point of drawing area
		private float						m_pCurEnd;

		private int							m_HScrollPos;
		private int							m_VScrollPos;

		//link a scrollbar with chart scroll management
		private LMSHScrollBar				m_HScrollbar;
		private LMSVScrollBar				m_VScrollbar;

		//for redrawing after change of calculation
		private Control						m_AssociatedControl;

		///<summary>invoked when calculate new scroll data</summary>
		public event EventHandler EventScrollDataChanged;

		public ChartScrollManager(LMSHScrollBar HScroller,Control associatedControl)
		{
			m_HScrollbar = HScroller;
			m_AssociatedControl = associatedControl;
			m_HScrollbar.ValueChanged += new EventHandler(OnHScrollValueChanged);
			m_pCurStart = m_pCurEnd = 0.0f;
		}

		public ChartScrollManager(LMSVScrollBar VScroller,Control associatedControl)
		{
			m_VScrollbar = VScroller;
			m_AssociatedControl = associatedControl;
			m_VScrollbar.ValueChanged += new EventHandler(OnVScrollValueChanged);
			m_pCurStart = m_pCurEnd = 0.0f;
		}

		public void Dispose()
		{
			if (m_HScrollbar != null)
				m_HScrollbar.ValueChanged -= new EventHandler(OnHScrollValueChanged);
			if (m_VScrollbar != null)
				m_VScrollbar.ValueChanged -= new EventHandler(OnVScrollValueChanged);
		}

		private void OnHScrollValueChanged(object sender,EventArgs e)
		{
			// Horizontal scrolling moves the drawing start left by the scroll value, so content
			// shifts opposite to the thumb.
			m_pCurStart = m_pInitialStart - m_HScrollbar.Value;
			m_pCurEnd = (float)(m_pCurStart + m_VirtualLength);

			m_HScrollPos = m_HScrollbar.Value;
			//Update all registered chart controls
			Update();
		}

		private void OnVScrollValueChanged(object sender,EventArgs e)
		{
			// Vertical scrolling adds the scroll value, the opposite sign of the horizontal case.
			m_pCurStart = m_pInitialStart + m_VScrollbar.Value;
			m_pCurEnd = (float)(m_pCurStart + m_VirtualLength);

			m_VScrollPos = m_VScrollbar.Value;
			//Update all registered chart controls
			Update();
		}
		/// <summary>
		/// Fires event that any subscriber will recalc all scrolling data and redraw chart
		/// </summary>
		private void Update()
		{
			// Nothing is raised or redrawn while zoom is off, even though the scroll position
			// fields above were already updated.
			if (m_bEnableZoom)
			{
				ScrollData data = new ScrollData();
				data.InitialWorldMax = m_wInitialMax;
				data.InitialWorldMin = m_wInitialMin;
				data.VisibleWorldMax = m_wVisibleMax;
				data.VisibleWorldMin = m_wVisibleMin;
				data.NewStartDrawingPoint = m_pCurStart;
				data.NewEndDrawingPoint = m_pCurEnd;
				data.Length = m_VirtualLength;
				data.HScrollPos = m_HScrollPos;
				data.VScrollPos = m_VScrollPos;

				if (EventScrollDataChanged != null )
					EventScrollDataChanged(this, data);

				if (m_AssociatedControl != null)
				{
					// Invalidate followed by Update forces a synchronous repaint instead of
					// waiting for the next paint message.
					m_AssociatedControl.Invalidate();
					m_AssociatedControl.Update();
				}
			}
		}

		/// <summary>
		/// Check min max values before setting scroll bar. if Min equals Max no Zoom is possible
		/// </summary>
		private bool CheckMinMax()
		{
			bool check = true;
			check &= m_wVisibleMax > m_wVisibleMin;
			check &= m_wInitialMax > m_wInitialMin;
			// At least one visible bound must be strictly inside the initial range, otherwise the
			// view already shows everything and the scrollbar is hidden.
			check &= (m_wVisibleMax < m_wInitialMax || m_wVisibleMin > m_wInitialMin);

			if (m_HScrollbar != null)
			{
				if (check)
					m_HScrollbar.Visible = true;
				else
					m_HScrollbar.Visible = false;
			}

			return check;
		}

		/// <summary>
		/// Calculates total length for which scrollbar has to be configured
		/// (Length of initial draw area * scale factor for zoom)
		/// </summary>
		public void CalcNewLength()
		{
			m_VirtualLength = 0.0;
			try
			{
				//Calculate scale factor to extend drawing scope of width
				//=> yields in new virtual width for calulating array bounds (see GridDrawer)
				double dFactor = 1;
				// A zero visible span keeps the factor at 1, so the virtual length equals the
				// drawn length instead of dividing by zero.
				if ((m_wVisibleMax - m_wVisibleMin) != 0)
					dFactor = (m_wInitialMax - m_wInitialMin) / (m_wVisibleMax - m_wVisibleMin);

				m_VirtualLength = dFactor * Math.Abs((m_pInitialEnd - m_pInitialStart));
			}
			catch
			{
			}
		}

		public void SetScrollPos(int pos)
		{
			if (m_HScrollbar != null)
			{
				// The value is clamped to Minimum..Maximum because assigning a scrollbar value
				// outside that range throws.
				m_HScrollbar.Value = (int)Math.Min
					(Math.Max(m_HScrollbar.Minimum,pos),m_HScrollbar.Maximum);
			}
			if (m_VScrollbar != null)
			{
				m_VScrollbar.Value = (int)Math.Min
					(Math.Max(m_VScrollbar.Minimum,pos),m_VScrollbar.Maximum);
			}
		}

		/// <summary>
		/// Initial configuration of scrollbar
		/// </summary>
		public void InitScrollbar()
		{
			int pos = 0;
			if (m_HScrollbar != null)
			{
				CalcNewLength();
				// Scroll position is the visible minimum's fraction of the initial range times the
				// virtual length; e.g. (25-0)/100 * 800 = 200.
				pos = (int)(((m_wVisibleMin - m_wInitialMin) /
					(m_wInitialMax - m_wInitialMin)) * m_VirtualLength);
				m_HScrollbar.Maximum = (int)Math.Round(m_VirtualLength, 0);

				// When the virtual length does not exceed the drawn length there is nothing to
				// scroll, so the bar is hidden and reset to 0.
				if ((m_pInitialEnd - m_pInitialStart) >= m_VirtualLength)
				{
					m_HScrollbar.Visible = false;
					m_HScrollbar.Value = 0;
				}
				else
				{
					// LargeChange is one page (the drawn width plus 1); SmallChange is a tenth of
					// it.
					m_HScrollbar.LargeChange = (int)(Math.Abs(m_pInitialEnd - m_pInitialStart) + 1f);
					m_HScrollbar.SmallChange = m_HScrollbar.LargeChange / 10;
					m_HScrollbar.Visible = true;
					m_HScrollbar.Value = pos;
				}


				//calc start and endpoint for drawing
				m_pCurStart = m_pInitialStart -  m_HScrollbar.Value;
				m_pCurEnd = (float)(m_pCurStart + m_VirtualLength);
			}
			// Only the vertical path checks CheckMinMax first; the horizontal path configures the
			// bar regardless.
			if (m_VScrollbar != null && CheckMinMax())
			{
				CalcNewLength();
				pos = (int)(((m_wVisibleMin - m_wInitialMin) /
					(m_wInitialMax - m_wInitialMin)) * m_VirtualLength);
				m_VScrollbar.Maximum = (int)Math.Round(m_VirtualLength, 0);

				if ((m_pInitialEnd - m_pInitialStart) >= m_VirtualLength)
				{
					m_VScrollbar.Visible = false;
					m_VScrollbar.Value = 0;
				}
				else
				{
					m_VScrollbar.LargeChange = (int)(Math.Abs(m_pInitialEnd - m_pInitialStart) + 1f);
					m_VScrollbar.SmallChange = m_VScrollbar.LargeChange / 10;
					m_VScrollbar.Visible = true;
					m_VScrollbar.Value = pos;
				}

				//calc start and endpoint for drawing
				m_pCurStart = m_pInitialStart + m_VScrollbar.Value;
				m_pCurEnd = (float)(m_pCurStart + m_VirtualLength);
			}
			else if (m_VScrollbar != null)
			{
				CalcNewLength();
				m_VScrollbar.Visible = false;
				m_VScrollbar.Value = 0;
				m_pCurStart = m_pInitialStart;
				m_pCurEnd = (float)(m_pCurStart + m_VirtualLength);
			}
		}

		public float Start
		{
			get
			{
				return m_pCurStart;
			}
		}

		public float End
		{
			get
			{
				return m_pCurEnd;
			}
		}


		public double VisibleMin
		{
			set
			{
				if (m_wVisibleMin != value)
				{
					m_wVisibleMin=value;
				}
			}
		}

		public double VisibleMax
		{
			set
			{
				if (value != m_wVisibleMax)
				{
					m_wVisibleMax=value;
				}
			}
		}

		public float InitialStartPoint
		{
			set
			{
				if (!m_pInitialStart.Equals(value))
				{
					m_pInitialStart = value;
				}
			}
		}

		public float InitialEndPoint
		{
			set
			{
				if (!m_pInitialEnd.Equals(value))
				{
					m_pInitialEnd = value;
				}
			}
		}



		public double InitialMax
		{
			set
			{
				if (value != m_wInitialMax)
				{
					m_wInitialMax=value;
				}
				// Without zoom the visible range follows the initial range, so set EnableZoom
				// before InitialMax/InitialMin if a separate visible range is wanted.
				if (!m_bEnableZoom)
				{
					m_wVisibleMax = m_wInitialMax;
				}
			}
		}

		public double InitialMin
		{
			set
			{
				if (value != m_wInitialMin)
				{
					m_wInitialMin=value;
				}
				if (!m_bEnableZoom)
				{
					m_wVisibleMin = m_wInitialMin;
				}
			}
		}

		public bool EnableZoom
		{
			get
			{
				return m_bEnableZoom;
			}
			set
			{
				m_bEnableZoom=value;
			}
		}
	}
}
