using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.General;
using VelmeTro.SubControls;

namespace VelmeTro.GUI
{
	/// <summary>
	/// A scale from Minimum to Maximum (world units, e.g. nm or frames) with several ranges on
	/// it, drawn as bars the user drags along the scale or, with SizableRangeBars, makes wider or
	/// narrower at their ends. The ranges stay in order and never overlap: each bar keeps inside
	/// the room its neighbours leave it (UpdateRangeBarMinMax) and is never narrower than the
	/// minimum width. In step mode the scale shows the bands of a stepped scan instead of one of
	/// the bars; the user may move the whole series.
	/// </summary>
	[ToolboxItem(true)]
	public class LMSMultipleRangeBar : Control
	{
		#region Nested types
		/// <summary>
		/// Sent with the events: the bar (index), its range X1..X2 and what the user did.
		/// </summary>
		public class RangeDataArgs : EventArgs
		{
			private int				m_nIndex;
			private double			m_dX1;
			private double			m_dX2;
			private ERangeBarAction	m_Action;

			public RangeDataArgs(int nIndex, double dX1, double dX2, ERangeBarAction action)
			{
				m_nIndex = nIndex;
				m_dX1 = dX1;
				m_dX2 = dX2;
				m_Action = action;
			}

			/// <summary>The index of the bar; -1 for the stepped series.</summary>
			public int index				{ get { return m_nIndex; } }
			public double X1				{ get { return m_dX1; } }
			public double X2				{ get { return m_dX2; } }
			public ERangeBarAction Action	{ get { return m_Action; } }
		}

		private enum DragMode { None, Move, SizeLeft, SizeRight, Stepper }
		#endregion

		#region Attributes
		private List<RangeBar>		m_Bars = new List<RangeBar>();
		private double				m_dMinimum = 0;
		private double				m_dMaximum = 100;
		private double				m_dMinimumVisible = double.NegativeInfinity;
		private double				m_dMaximumVisible = double.PositiveInfinity;
		private double				m_dMinimumWorldRange = 0;
		private float				m_fMinimumScreenRange = 0;
		private bool				m_bSizableRangeBars = true;
		private bool				m_bAllowMouseWheel = true;
		private RALVONOContextMenu	m_ContextMenu = null;
		private RangeBar			m_SelectedBar = null;
		private DragMode			m_DragMode = DragMode.None;
		private int					m_nDragStartX = 0;
		private double				m_dDragStartX1 = 0;
		private double				m_dDragStartX2 = 0;
		// Step mode
		private bool				m_bStepMode = false;
		private int					m_nStepChannel = -1;
		private int					m_nSteps = 0;
		private double				m_dStepBegin = 0;
		private double				m_dStepEnd = 0;
		private double				m_dStepBandWidth = 0;
		private double				m_dStepSize = 0;
		private bool				m_bStepShowValues = false;
		private bool				m_bStepMovable = false;
		#endregion

		#region Events
		/// <summary>Raised while a bar is dragged or when a range is set; sends RangeDataArgs.</summary>
		public event EventHandler EventDataChanged;
		/// <summary>Raised when a drag of a bar ends; sends RangeDataArgs.</summary>
		public event EventHandler EventMouseUp;
		/// <summary>Raised when a bar was moved with the arrow keys; sends RangeDataArgs.</summary>
		public event EventHandler EventKeyUp;
		/// <summary>Raised when a bar is double clicked; the sender is the RangeBar.</summary>
		public event EventHandler EventRangeBarDoubleClick;
		/// <summary>Raised while the stepped series is dragged and when the drag ends; sends
		/// RangeDataArgs with the first band's left and the last band's right end.</summary>
		public event EventHandler EventStepperWorldDataChanged;
		#endregion

		public LMSMultipleRangeBar()
		{
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
			this.BackColor = LMSColor.GrayWhite;
		}

		#region Scale
		private double VisibleMin
		{
			get { return Math.Max(m_dMinimum, m_dMinimumVisible); }
		}

		private double VisibleMax
		{
			get { return Math.Min(m_dMaximum, m_dMaximumVisible); }
		}

		/// <summary>The length of the scale on the screen, in pixels.</summary>
		[Browsable(false)]
		public float MaxScreenRange
		{
			get { return Math.Max(1, this.ClientSize.Width - 1); }
		}

		/// <summary>The screen position, in the control, of a world value.</summary>
		public double TransWorldToScreen_X(double dWorld)
		{
			double dRange = VisibleMax - VisibleMin;
			if (dRange <= 0)
				return 0;
			return (dWorld - VisibleMin) / dRange * MaxScreenRange;
		}

		private double ScreenToWorldDistance(double dPixels)
		{
			return dPixels / MaxScreenRange * (VisibleMax - VisibleMin);
		}

		/// <summary>The narrowest a range may be, in world units.</summary>
		private double MinimumWidth
		{
			get { return Math.Max(m_dMinimumWorldRange, ScreenToWorldDistance(m_fMinimumScreenRange)); }
		}

		/// <summary>Sets the narrowest a range may be on the screen, in pixels.</summary>
		public void SetMinimumScreenRange(float fPixels)
		{
			m_fMinimumScreenRange = Math.Max(0, fPixels);
		}
		#endregion

		#region Ranges
		/// <summary>Adds a range left..right, kept on the scale, as the last bar.</summary>
		public void AddControl(double dLeft, double dRight)
		{
			RangeBar bar = new RangeBar(m_Bars.Count, dLeft, dRight);
			bar.X1 = Math.Max(m_dMinimum, Math.Min(bar.X1, m_dMaximum));
			bar.X2 = Math.Max(bar.X1, Math.Min(bar.X2, m_dMaximum));
			bar.MinX = m_dMinimum;
			bar.MaxX = m_dMaximum;
			m_Bars.Add(bar);
			this.Controls.Add(bar);
			LayoutBars();
		}

		/// <summary>Removes every range.</summary>
		public void RemoveAllRangeBars()
		{
			foreach (RangeBar bar in m_Bars)
			{
				this.Controls.Remove(bar);
				bar.Dispose();
			}
			m_Bars.Clear();
			m_SelectedBar = null;
		}

		/// <summary>
		/// Sets the room of the bar at the index: from the right end of the bar before it (or
		/// Minimum) to the left end of the bar after it (or Maximum). An index without a bar is
		/// ignored.
		/// </summary>
		public void UpdateRangeBarMinMax(int nIndex)
		{
			if (nIndex < 0 || nIndex >= m_Bars.Count)
				return;
			RangeBar bar = m_Bars[nIndex];
			bar.MinX = nIndex > 0 ? m_Bars[nIndex - 1].X2 : m_dMinimum;
			bar.MaxX = nIndex < m_Bars.Count - 1 ? m_Bars[nIndex + 1].X1 : m_dMaximum;
		}

		/// <summary>
		/// Brings min..max into the room of the bar at the index, at least the minimum width
		/// wide; min is kept where it can be.
		/// </summary>
		public void GetValidRange(int nIndex, ref double dMin, ref double dMax)
		{
			if (nIndex < 0 || nIndex >= m_Bars.Count)
				return;
			RangeBar bar = m_Bars[nIndex];
			if (dMin > dMax)
			{
				double dSwap = dMin;
				dMin = dMax;
				dMax = dSwap;
			}
			double dWidth = Math.Min(MinimumWidth, bar.MaxX - bar.MinX);
			dMin = Math.Max(bar.MinX, Math.Min(dMin, bar.MaxX - dWidth));
			dMax = Math.Min(bar.MaxX, Math.Max(dMax, dMin + dWidth));
		}

		/// <summary>The range of the bar at the index.</summary>
		public void GetXWorldDataRange(int nIndex, ref double dLeft, ref double dRight)
		{
			if (nIndex < 0 || nIndex >= m_Bars.Count)
				return;
			dLeft = m_Bars[nIndex].X1;
			dRight = m_Bars[nIndex].X2;
		}

		/// <summary>
		/// Sets the range of the bar at the index, kept in its room and at least the minimum
		/// width wide; bUpdateLeft keeps the left end where it can be (else the right end).
		/// Raises EventDataChanged.
		/// </summary>
		public void SetWorldXDataRange(int nIndex, double dLeft, double dRight, bool bUpdateLeft)
		{
			SetRange(nIndex, dLeft, dRight, bUpdateLeft, ERangeBarAction.raNoAction, true);
		}

		/// <summary>As SetWorldXDataRange, keeping the left end, without raising an event.</summary>
		public void SetWorldXDataRangeWithoutEvent(int nIndex, double dLeft, double dRight)
		{
			SetRange(nIndex, dLeft, dRight, true, ERangeBarAction.raNoAction, false);
		}

		private void SetRange(int nIndex, double dLeft, double dRight, bool bKeepLeft, ERangeBarAction action, bool bRaise)
		{
			if (nIndex < 0 || nIndex >= m_Bars.Count)
				return;
			RangeBar bar = m_Bars[nIndex];
			double dWidth = Math.Min(MinimumWidth, bar.MaxX - bar.MinX);
			if (bKeepLeft)
			{
				dLeft = Math.Max(bar.MinX, Math.Min(dLeft, bar.MaxX - dWidth));
				dRight = Math.Min(bar.MaxX, Math.Max(dRight, dLeft + dWidth));
			}
			else
			{
				dRight = Math.Min(bar.MaxX, Math.Max(dRight, bar.MinX + dWidth));
				dLeft = Math.Max(bar.MinX, Math.Min(dLeft, dRight - dWidth));
			}
			bar.X1 = dLeft;
			bar.X2 = dRight;
			UpdateRangeBarMinMax(nIndex - 1);
			UpdateRangeBarMinMax(nIndex + 1);
			LayoutBars();
			if (bRaise && EventDataChanged != null)
				EventDataChanged(this, new RangeDataArgs(nIndex, dLeft, dRight, action));
		}

		private void LayoutBars()
		{
			foreach (RangeBar bar in m_Bars)
			{
				int x1 = (int)Math.Round(TransWorldToScreen_X(bar.X1));
				int x2 = (int)Math.Round(TransWorldToScreen_X(bar.X2));
				bar.Bounds = new Rectangle(x1, 0, Math.Max(2, x2 - x1), this.ClientSize.Height);
				bar.Visible = !(m_bStepMode && bar.Index == m_nStepChannel) && bar.X2 >= VisibleMin && bar.X1 <= VisibleMax;
			}
			this.Invalidate();
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			LayoutBars();
		}
		#endregion

		#region Step mode
		/// <summary>
		/// Shows the bands of a stepped scan in place of the bar nChannel: nSteps + 1 bands
		/// dBandWidth wide, from dBegin on, dStepSize apart, up to dEnd. With bShowValues the
		/// ends are written beside the series; with bMovable the user may drag it.
		/// </summary>
		public void SetStepMode(int nChannel, int nSteps, double dBegin, double dEnd, double dBandWidth, double dStepSize, bool bShowValues, bool bMovable)
		{
			m_bStepMode = true;
			m_nStepChannel = nChannel;
			m_nSteps = Math.Max(0, nSteps);
			m_dStepBegin = dBegin;
			m_dStepEnd = dEnd;
			m_dStepBandWidth = dBandWidth;
			m_dStepSize = dStepSize;
			m_bStepShowValues = bShowValues;
			m_bStepMovable = bMovable;
			LayoutBars();
		}

		/// <summary>Ends step mode: the bars show again.</summary>
		public void ResetStepMode()
		{
			m_bStepMode = false;
			m_nStepChannel = -1;
			LayoutBars();
		}
		#endregion

		#region Mouse and keys
		internal void BarMouseDown(RangeBar bar, int x, MouseButtons button)
		{
			if (button != MouseButtons.Left || !this.Enabled)
				return;
			this.Focus();
			m_SelectedBar = bar;
			m_nDragStartX = bar.Left + x;
			m_dDragStartX1 = bar.X1;
			m_dDragStartX2 = bar.X2;
			if (m_bSizableRangeBars && x <= 4)
				m_DragMode = DragMode.SizeLeft;
			else if (m_bSizableRangeBars && x >= bar.Width - 5)
				m_DragMode = DragMode.SizeRight;
			else
				m_DragMode = DragMode.Move;
		}

		internal void BarMouseMove(RangeBar bar, int x, MouseButtons button)
		{
			if (m_DragMode == DragMode.None || button != MouseButtons.Left)
				return;
			double d = ScreenToWorldDistance(bar.Left + x - m_nDragStartX);
			switch (m_DragMode)
			{
				case DragMode.Move:
				{
					// The whole bar moves; at the end of its room it stops with its width kept.
					double dWidth = m_dDragStartX2 - m_dDragStartX1;
					double dLeft = Math.Max(bar.MinX, Math.Min(m_dDragStartX1 + d, bar.MaxX - dWidth));
					SetRange(bar.Index, dLeft, dLeft + dWidth, true, ERangeBarAction.raLinearAction, true);
					break;
				}
				case DragMode.SizeLeft:
					SetRange(bar.Index, m_dDragStartX1 + d, m_dDragStartX2, false, ERangeBarAction.raLinearAction, true);
					break;
				case DragMode.SizeRight:
					SetRange(bar.Index, m_dDragStartX1, m_dDragStartX2 + d, true, ERangeBarAction.raLinearAction, true);
					break;
			}
		}

		internal void BarMouseUp(RangeBar bar, MouseButtons button, Point pt)
		{
			if (button == MouseButtons.Right && m_ContextMenu != null)
			{
				m_ContextMenu.Show(bar, pt);
				return;
			}
			if (m_DragMode == DragMode.None)
				return;
			m_DragMode = DragMode.None;
			if (EventMouseUp != null)
				EventMouseUp(this, new RangeDataArgs(bar.Index, bar.X1, bar.X2, ERangeBarAction.raEndLinearAction));
		}

		internal void BarDoubleClick(RangeBar bar)
		{
			m_DragMode = DragMode.None;
			if (EventRangeBarDoubleClick != null)
				EventRangeBarDoubleClick(bar, EventArgs.Empty);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			// The stepped series is dragged where no bar lies.
			if (e.Button != MouseButtons.Left || !m_bStepMode || !m_bStepMovable)
				return;
			double x1 = TransWorldToScreen_X(m_dStepBegin);
			double x2 = TransWorldToScreen_X(m_dStepEnd);
			if (e.X >= x1 && e.X <= x2)
			{
				m_DragMode = DragMode.Stepper;
				m_nDragStartX = e.X;
				m_dDragStartX1 = m_dStepBegin;
				m_dDragStartX2 = m_dStepEnd;
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (m_DragMode != DragMode.Stepper || e.Button != MouseButtons.Left)
				return;
			MoveStepper(ScreenToWorldDistance(e.X - m_nDragStartX), ERangeBarAction.raLinearAction);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (e.Button == MouseButtons.Right && m_ContextMenu != null)
			{
				m_ContextMenu.Show(this, new Point(e.X, e.Y));
				return;
			}
			if (m_DragMode != DragMode.Stepper)
				return;
			m_DragMode = DragMode.None;
			MoveStepper(ScreenToWorldDistance(e.X - m_nDragStartX), ERangeBarAction.raEndLinearAction);
		}

		/// <summary>Moves the stepped series by the distance, kept on the scale.</summary>
		private void MoveStepper(double d, ERangeBarAction action)
		{
			double dWidth = m_dDragStartX2 - m_dDragStartX1;
			m_dStepBegin = Math.Max(m_dMinimum, Math.Min(m_dDragStartX1 + d, m_dMaximum - dWidth));
			m_dStepEnd = m_dStepBegin + dWidth;
			this.Invalidate();
			if (EventStepperWorldDataChanged != null)
				EventStepperWorldDataChanged(this, new RangeDataArgs(-1, m_dStepBegin, m_dStepEnd, action));
		}

		protected override bool IsInputKey(Keys keyData)
		{
			return keyData == Keys.Left || keyData == Keys.Right || base.IsInputKey(keyData);
		}

		/// <summary>The arrow keys move the bar clicked last by one pixel of the scale.</summary>
		protected override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp(e);
			if (m_SelectedBar == null || (e.KeyCode != Keys.Left && e.KeyCode != Keys.Right))
				return;
			MoveSelectedBar(e.KeyCode == Keys.Left ? -1 : 1);
			if (EventKeyUp != null)
				EventKeyUp(this, new RangeDataArgs(m_SelectedBar.Index, m_SelectedBar.X1, m_SelectedBar.X2, ERangeBarAction.raEndLinearAction));
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			if (m_bAllowMouseWheel && m_SelectedBar != null)
				MoveSelectedBar(Math.Sign(e.Delta));
		}

		private void MoveSelectedBar(int nPixels)
		{
			RangeBar bar = m_SelectedBar;
			double dWidth = bar.X2 - bar.X1;
			double dLeft = Math.Max(bar.MinX, Math.Min(bar.X1 + ScreenToWorldDistance(nPixels), bar.MaxX - dWidth));
			SetRange(bar.Index, dLeft, dLeft + dWidth, true, ERangeBarAction.raLinearAction, true);
		}
		#endregion

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			LMSColor colors = new LMSColor(this.Enabled);
			using (Brush back = new SolidBrush(colors.GetColor(this.BackColor)))
			{
				g.FillRectangle(back, this.ClientRectangle);
			}
			if (!m_bStepMode)
				return;
			// The bands of the stepped scan.
			using (Brush band = new SolidBrush(Color.FromArgb(160, colors.GetColor(LMSColor.CoralRed))))
			using (Pen edge = new Pen(colors.GetColor(LMSColor.BlackGray)))
			{
				for (int i = 0; i <= m_nSteps; i++)
				{
					double dLeft = m_dStepBegin + i * m_dStepSize;
					if (dLeft > m_dStepEnd)
						break;
					int x1 = (int)TransWorldToScreen_X(dLeft);
					int x2 = (int)TransWorldToScreen_X(Math.Min(dLeft + m_dStepBandWidth, m_dStepEnd));
					Rectangle r = new Rectangle(x1, 2 + (i % 2) * 2, Math.Max(1, x2 - x1), this.ClientSize.Height - 7);
					g.FillRectangle(band, r);
					g.DrawRectangle(edge, r);
				}
			}
			if (m_bStepShowValues)
			{
				using (Brush text = new SolidBrush(colors.GetColor(this.ForeColor)))
				{
					g.DrawString(m_dStepBegin.ToString("0"), this.Font, text, (float)TransWorldToScreen_X(m_dStepBegin), 0);
					g.DrawString(m_dStepEnd.ToString("0"), this.Font, text, (float)TransWorldToScreen_X(m_dStepEnd) - 20, 0);
				}
			}
		}

		#region Properties
		/// <summary>The world value at the left end of the scale.</summary>
		[Category("Behavior"), DefaultValue(0.0)]
		public double Minimum
		{
			get { return m_dMinimum; }
			set { m_dMinimum = value; LayoutBars(); }
		}

		/// <summary>The world value at the right end of the scale.</summary>
		[Category("Behavior"), DefaultValue(100.0)]
		public double Maximum
		{
			get { return m_dMaximum; }
			set { m_dMaximum = value; LayoutBars(); }
		}

		/// <summary>The lowest world value shown; the scale shows from Minimum when lower.</summary>
		[Category("Behavior")]
		public double MinimumVisible
		{
			get { return VisibleMin; }
			set { m_dMinimumVisible = value; LayoutBars(); }
		}

		/// <summary>The highest world value shown; the scale shows up to Maximum when higher.</summary>
		[Category("Behavior")]
		public double MaximumVisible
		{
			get { return VisibleMax; }
			set { m_dMaximumVisible = value; LayoutBars(); }
		}

		/// <summary>The narrowest a range may be, in world units.</summary>
		[Category("Behavior"), DefaultValue(0.0)]
		public double MinimumWorldRange
		{
			get { return m_dMinimumWorldRange; }
			set { m_dMinimumWorldRange = Math.Max(0, value); }
		}

		/// <summary>Whether the bars can be made wider or narrower at their ends.</summary>
		[Category("Behavior"), DefaultValue(true)]
		public bool SizableRangeBars
		{
			get { return m_bSizableRangeBars; }
			set { m_bSizableRangeBars = value; }
		}

		/// <summary>Whether the mouse wheel moves the bar clicked last.</summary>
		[Category("Behavior"), DefaultValue(true)]
		public bool AllowMouseWheel
		{
			get { return m_bAllowMouseWheel; }
			set { m_bAllowMouseWheel = value; }
		}

		[Browsable(false), DefaultValue(null)]
		public RALVONOContextMenu LMSContextMenu
		{
			get { return m_ContextMenu; }
			set { m_ContextMenu = value; }
		}

		/// <summary>The same menu as LMSContextMenu, under the library's second prefix.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public RALVONOContextMenu RALVONOContextMenu
		{
			get { return m_ContextMenu; }
			set { m_ContextMenu = value; }
		}
		#endregion
	}
}
