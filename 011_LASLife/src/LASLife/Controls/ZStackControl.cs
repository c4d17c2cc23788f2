using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace LASLife.Controls
{
	/// <summary>
	/// The stack range control of the z (or y) stack panel. Along a scale from Minimum to Maximum
	/// it shows the current actuator position, the begin (Left) and end (Right) of the stack with
	/// the sections (Steps) between them, the focus plane, the autofocus plane and the upper and
	/// lower thresholds of the stage.
	/// The user sets or clears the begin and end with the two buttons (a set edge takes the
	/// actuator position), and drags the actuator and the set edges along the scale.
	/// Setting a property never raises an event; only user actions do: a toggled edge raises
	/// LeftPositionChanged/RightPositionChanged (when it is set) and then LeftEdgeChanged/
	/// RightEdgeChanged; a dragged edge raises its position event at every move; the actuator
	/// raises ActuatorPositionChanged once, when it is let go, because that moves the stage.
	/// Direction eVertical draws the scale top to bottom, eHorizontal left to right. With
	/// ChangeOrientation on (the normal case) the values grow upwards or to the right; with it off
	/// they grow the other way.
	/// </summary>
	public class ZStackControl : Control
	{
		#region members

		private enum EDragItem
		{
			None,
			Actuator,
			Left,
			Right
		}

		private const int CaptionHeight = 16;
		private const int LabelWidth = 56;
		private const int LabelHeight = 14;
		private const int ButtonWidth = 64;
		private const int ButtonHeight = 22;
		private const int TrackWidth = 6;
		private const int HitDistance = 4;

		private double m_dMinimum = 0.0;
		private double m_dMaximum = 100.0;
		private double m_dActuatorPosition = 0.0;
		private double m_dLeftPosition = 0.0;
		private double m_dRightPosition = 0.0;
		private bool m_bLeftEdge = false;
		private bool m_bRightEdge = false;
		private int m_nSteps = 0;

		private bool m_bIsFocus = false;
		private double m_dFocusPosition = 0.0;
		private bool m_bIsAFPlanePosition = false;
		private double m_dAFPlanePosition = 0.0;

		private bool m_bIsUpperThreshold = false;
		private double m_dUpperThreshold = 0.0;
		private bool m_bIsLowerThreshold = false;
		private double m_dLowerThreshold = 0.0;

		private int m_nDecimalPlaces = 2;
		private string m_sUnit = "";
		private string m_sCaptionLeft = "Begin";
		private string m_sCaptionRight = "End";
		private string m_sCaptionPos = "";
		private ZStackDirection m_eDirection = ZStackDirection.eVertical;
		private bool m_bChangeOrientation = true;

		private EDragItem m_eDragItem = EDragItem.None;
		private double m_dDragStartValue;

		#endregion members

		#region events

		public event EventHandler ActuatorPositionChanged;
		public event EventHandler LeftPositionChanged;
		public event EventHandler RightPositionChanged;
		public event EventHandler LeftEdgeChanged;
		public event EventHandler RightEdgeChanged;

		#endregion events

		public ZStackControl()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
			Font = new Font("Arial", 7.5f);
			Size = new Size(300, 200);
		}

		#region properties

		public double Minimum
		{
			get { return m_dMinimum; }
			set { m_dMinimum = value; Invalidate(); }
		}

		public double Maximum
		{
			get { return m_dMaximum; }
			set { m_dMaximum = value; Invalidate(); }
		}

		/// <summary>
		/// The current position of the actuator (stage).
		/// </summary>
		public double ActuatorPosition
		{
			get { return m_dActuatorPosition; }
			set
			{
				if (m_eDragItem == EDragItem.Actuator)
				{
					return;
				}
				m_dActuatorPosition = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Position of the begin of the stack.
		/// </summary>
		public double LeftPosition
		{
			get { return m_dLeftPosition; }
			set { m_dLeftPosition = value; Invalidate(); }
		}

		/// <summary>
		/// Position of the end of the stack.
		/// </summary>
		public double RightPosition
		{
			get { return m_dRightPosition; }
			set { m_dRightPosition = value; Invalidate(); }
		}

		/// <summary>
		/// Whether the begin of the stack is set.
		/// </summary>
		public bool LeftEdge
		{
			get { return m_bLeftEdge; }
			set { m_bLeftEdge = value; Invalidate(); }
		}

		/// <summary>
		/// Whether the end of the stack is set.
		/// </summary>
		public bool RightEdge
		{
			get { return m_bRightEdge; }
			set { m_bRightEdge = value; Invalidate(); }
		}

		/// <summary>
		/// Number of sections of the stack, drawn evenly from begin to end.
		/// </summary>
		public int Steps
		{
			get { return m_nSteps; }
			set { m_nSteps = Math.Max(0, value); Invalidate(); }
		}

		public bool IsFocus
		{
			get { return m_bIsFocus; }
			set { m_bIsFocus = value; Invalidate(); }
		}

		public double FocusPosition
		{
			get { return m_dFocusPosition; }
			set { m_dFocusPosition = value; Invalidate(); }
		}

		public bool IsAFPlanePosition
		{
			get { return m_bIsAFPlanePosition; }
			set { m_bIsAFPlanePosition = value; Invalidate(); }
		}

		public double AFPlanePosition
		{
			get { return m_dAFPlanePosition; }
			set { m_dAFPlanePosition = value; Invalidate(); }
		}

		public bool IsUpperThreshold
		{
			get { return m_bIsUpperThreshold; }
			set { m_bIsUpperThreshold = value; Invalidate(); }
		}

		public double UpperThreshold
		{
			get { return m_dUpperThreshold; }
			set { m_dUpperThreshold = value; Invalidate(); }
		}

		public bool IsLowerThreshold
		{
			get { return m_bIsLowerThreshold; }
			set { m_bIsLowerThreshold = value; Invalidate(); }
		}

		public double LowerThreshold
		{
			get { return m_dLowerThreshold; }
			set { m_dLowerThreshold = value; Invalidate(); }
		}

		/// <summary>
		/// Decimal places of the shown values; dragged values are rounded to them.
		/// </summary>
		public int DecimalPlaces
		{
			get { return m_nDecimalPlaces; }
			set { m_nDecimalPlaces = Math.Max(0, Math.Min(15, value)); Invalidate(); }
		}

		public string Unit
		{
			get { return m_sUnit; }
			set { m_sUnit = (value == null) ? "" : value; Invalidate(); }
		}

		/// <summary>
		/// Text of the begin button and marker.
		/// </summary>
		public string CaptionLeft
		{
			get { return m_sCaptionLeft; }
			set { m_sCaptionLeft = (value == null) ? "" : value; Invalidate(); }
		}

		/// <summary>
		/// Text of the end button and marker.
		/// </summary>
		public string CaptionRight
		{
			get { return m_sCaptionRight; }
			set { m_sCaptionRight = (value == null) ? "" : value; Invalidate(); }
		}

		/// <summary>
		/// Caption of the scale, such as "z-Position [µm]".
		/// </summary>
		public string CaptionPos
		{
			get { return m_sCaptionPos; }
			set { m_sCaptionPos = (value == null) ? "" : value; Invalidate(); }
		}

		public ZStackDirection Direction
		{
			get { return m_eDirection; }
			set { m_eDirection = value; Invalidate(); }
		}

		/// <summary>
		/// On: values grow upwards (vertical) or to the right (horizontal); off: the other way.
		/// </summary>
		public bool ChangeOrientation
		{
			get { return m_bChangeOrientation; }
			set { m_bChangeOrientation = value; Invalidate(); }
		}

		/// <summary>
		/// True while the user drags the actuator or an edge.
		/// </summary>
		public bool Dragging
		{
			get { return m_eDragItem != EDragItem.None; }
		}

		#endregion properties

		#region geometry

		private bool IsVertical
		{
			get { return m_eDirection == ZStackDirection.eVertical; }
		}

		/// <summary>
		/// Pixel range along the scale (first, last).
		/// </summary>
		private void GetAlongRange(out float fFirst, out float fLast)
		{
			if (IsVertical)
			{
				fFirst = CaptionHeight + LabelHeight / 2;
				fLast = ClientRectangle.Height - LabelHeight / 2 - 2;
			}
			else
			{
				fFirst = LabelWidth / 2;
				fLast = ClientRectangle.Width - LabelWidth / 2;
			}
			if (fLast < fFirst)
			{
				fLast = fFirst;
			}
		}

		/// <summary>
		/// Pixel band across the scale (from the track to the far side of the markers).
		/// </summary>
		private void GetAcrossRange(out float fFirst, out float fLast)
		{
			if (IsVertical)
			{
				fFirst = LabelWidth;
				fLast = ClientRectangle.Width - ButtonWidth - 8;
			}
			else
			{
				fFirst = CaptionHeight;
				fLast = ClientRectangle.Height - ButtonHeight - LabelHeight - 8;
			}
			if (fLast < fFirst)
			{
				fLast = fFirst;
			}
		}

		/// <summary>
		/// True when values grow towards the last pixel along the scale.
		/// </summary>
		private bool ValuesGrowAlong
		{
			get
			{
				// Vertical pixels grow downwards, so growing upwards means against them.
				return IsVertical ? !m_bChangeOrientation : m_bChangeOrientation;
			}
		}

		private float ValueToAlong(double dValue)
		{
			float fFirst, fLast;
			GetAlongRange(out fFirst, out fLast);
			double dSpan = m_dMaximum - m_dMinimum;
			double t = (dSpan == 0) ? 0.0 : (dValue - m_dMinimum) / dSpan;
			t = Math.Max(0.0, Math.Min(1.0, t));
			if (!ValuesGrowAlong)
			{
				t = 1.0 - t;
			}
			return (float)(fFirst + t * (fLast - fFirst));
		}

		private double AlongToValue(float fAlong)
		{
			float fFirst, fLast;
			GetAlongRange(out fFirst, out fLast);
			double t = (fLast == fFirst) ? 0.0 : (fAlong - fFirst) / (double)(fLast - fFirst);
			t = Math.Max(0.0, Math.Min(1.0, t));
			if (!ValuesGrowAlong)
			{
				t = 1.0 - t;
			}
			return m_dMinimum + t * (m_dMaximum - m_dMinimum);
		}

		/// <summary>
		/// The screen point of a position along and across the scale.
		/// </summary>
		private PointF ToPoint(float fAlong, float fAcross)
		{
			return IsVertical ? new PointF(fAcross, fAlong) : new PointF(fAlong, fAcross);
		}

		private float AlongOf(Point p)
		{
			return IsVertical ? p.Y : p.X;
		}

		private float AcrossOf(Point p)
		{
			return IsVertical ? p.X : p.Y;
		}

		/// <summary>
		/// The begin button: at the bottom of the right column (vertical) or at the left below the
		/// scale (horizontal).
		/// </summary>
		private Rectangle LeftButtonRectangle
		{
			get
			{
				if (IsVertical)
				{
					return new Rectangle(ClientRectangle.Width - ButtonWidth - 2, ClientRectangle.Height - ButtonHeight - 2, ButtonWidth, ButtonHeight);
				}
				return new Rectangle(2, ClientRectangle.Height - ButtonHeight - 2, ButtonWidth, ButtonHeight);
			}
		}

		/// <summary>
		/// The end button: at the top of the right column (vertical) or at the right below the
		/// scale (horizontal).
		/// </summary>
		private Rectangle RightButtonRectangle
		{
			get
			{
				if (IsVertical)
				{
					return new Rectangle(ClientRectangle.Width - ButtonWidth - 2, CaptionHeight, ButtonWidth, ButtonHeight);
				}
				return new Rectangle(ClientRectangle.Width - ButtonWidth - 2, ClientRectangle.Height - ButtonHeight - 2, ButtonWidth, ButtonHeight);
			}
		}

		#endregion geometry

		#region values

		private string FormatValue(double dValue)
		{
			string s = dValue.ToString("F" + m_nDecimalPlaces);
			return (m_sUnit.Length > 0) ? s + " " + m_sUnit : s;
		}

		/// <summary>
		/// Keeps a dragged value on the scale and inside the active thresholds, rounded to the
		/// decimal places.
		/// </summary>
		private double LimitValue(double dValue)
		{
			double dLow = Math.Min(m_dMinimum, m_dMaximum);
			double dHigh = Math.Max(m_dMinimum, m_dMaximum);
			if (m_bIsLowerThreshold)
			{
				dLow = Math.Max(dLow, m_dLowerThreshold);
			}
			if (m_bIsUpperThreshold)
			{
				dHigh = Math.Min(dHigh, m_dUpperThreshold);
			}
			if (dHigh < dLow)
			{
				dHigh = dLow;
			}
			dValue = Math.Max(dLow, Math.Min(dHigh, dValue));
			return Math.Round(dValue, m_nDecimalPlaces);
		}

		#endregion values

		#region painting

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			g.SmoothingMode = SmoothingMode.AntiAlias;

			float fAcrossFirst, fAcrossLast;
			GetAcrossRange(out fAcrossFirst, out fAcrossLast);

			using (Brush textBrush = new SolidBrush(ForeColor))
			{
				if (m_sCaptionPos.Length > 0)
				{
					g.DrawString(m_sCaptionPos, Font, textBrush, 2, 1);
				}
				DrawScale(g, textBrush, fAcrossFirst);
				DrawStack(g, fAcrossFirst, fAcrossLast);
				DrawThresholds(g, fAcrossFirst, fAcrossLast);
				DrawPlane(g, m_bIsFocus, m_dFocusPosition, Color.LimeGreen, fAcrossFirst, fAcrossLast);
				DrawPlane(g, m_bIsAFPlanePosition, m_dAFPlanePosition, Color.Gold, fAcrossFirst, fAcrossLast);
				DrawEdge(g, textBrush, m_bLeftEdge, m_dLeftPosition, m_sCaptionLeft, fAcrossFirst, fAcrossLast);
				DrawEdge(g, textBrush, m_bRightEdge, m_dRightPosition, m_sCaptionRight, fAcrossFirst, fAcrossLast);
				DrawActuator(g, textBrush, fAcrossFirst, fAcrossLast);
				DrawButton(g, LeftButtonRectangle, m_sCaptionLeft, m_bLeftEdge);
				DrawButton(g, RightButtonRectangle, m_sCaptionRight, m_bRightEdge);
			}
		}

		/// <summary>
		/// The track with a tick and a value at about every sixth of the range, at round steps.
		/// </summary>
		private void DrawScale(Graphics g, Brush textBrush, float fAcrossFirst)
		{
			float fFirst, fLast;
			GetAlongRange(out fFirst, out fLast);

			using (Brush track = new SolidBrush(Color.DimGray))
			{
				PointF a = ToPoint(fFirst, fAcrossFirst);
				PointF b = ToPoint(fLast, fAcrossFirst + TrackWidth);
				g.FillRectangle(track, Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Abs(b.X - a.X), Math.Abs(b.Y - a.Y));
			}

			double dLow = Math.Min(m_dMinimum, m_dMaximum);
			double dHigh = Math.Max(m_dMinimum, m_dMaximum);
			double dStep = NiceStep((dHigh - dLow) / 6.0);
			if (dStep <= 0)
			{
				return;
			}
			using (Pen pen = new Pen(ForeColor))
			{
				for (double v = Math.Ceiling(dLow / dStep) * dStep; v <= dHigh + dStep * 1e-9; v += dStep)
				{
					float fAlong = ValueToAlong(v);
					g.DrawLine(pen, ToPoint(fAlong, fAcrossFirst - 4), ToPoint(fAlong, fAcrossFirst));
					string sText = Math.Round(v, m_nDecimalPlaces).ToString("F" + Math.Min(m_nDecimalPlaces, DecimalsOf(dStep)));
					SizeF size = g.MeasureString(sText, Font);
					if (IsVertical)
					{
						g.DrawString(sText, Font, textBrush, fAcrossFirst - 5 - size.Width, fAlong - size.Height / 2);
					}
					else
					{
						g.DrawString(sText, Font, textBrush, fAlong - size.Width / 2, fAcrossFirst - 4 - size.Height);
					}
				}
			}
		}

		/// <summary>
		/// The stack between begin and end with its sections, when both are set.
		/// </summary>
		private void DrawStack(Graphics g, float fAcrossFirst, float fAcrossLast)
		{
			if (!m_bLeftEdge || !m_bRightEdge)
			{
				return;
			}
			float fA = ValueToAlong(m_dLeftPosition);
			float fB = ValueToAlong(m_dRightPosition);
			PointF p1 = ToPoint(Math.Min(fA, fB), fAcrossFirst + TrackWidth);
			PointF p2 = ToPoint(Math.Max(fA, fB), fAcrossLast);
			using (Brush band = new SolidBrush(Color.FromArgb(90, Color.SteelBlue)))
			{
				g.FillRectangle(band, Math.Min(p1.X, p2.X), Math.Min(p1.Y, p2.Y), Math.Abs(p2.X - p1.X), Math.Abs(p2.Y - p1.Y));
			}

			if (m_nSteps < 1)
			{
				return;
			}
			// Sections closer than two pixels would only fill the band, so they are not drawn.
			float fSpacing = (m_nSteps > 1) ? Math.Abs(fB - fA) / (m_nSteps - 1) : 0f;
			if (m_nSteps > 1 && fSpacing < 2f)
			{
				return;
			}
			using (Pen pen = new Pen(Color.SteelBlue))
			{
				for (int i = 0; i < m_nSteps; i++)
				{
					float fAlong = (m_nSteps > 1) ? fA + (fB - fA) * i / (m_nSteps - 1) : fA;
					g.DrawLine(pen, ToPoint(fAlong, fAcrossFirst + TrackWidth), ToPoint(fAlong, fAcrossLast));
				}
			}
		}

		private void DrawThresholds(Graphics g, float fAcrossFirst, float fAcrossLast)
		{
			using (Pen pen = new Pen(Color.Red, 1.5f))
			{
				pen.DashStyle = DashStyle.DashDot;
				if (m_bIsUpperThreshold)
				{
					float fAlong = ValueToAlong(m_dUpperThreshold);
					g.DrawLine(pen, ToPoint(fAlong, fAcrossFirst), ToPoint(fAlong, fAcrossLast));
				}
				if (m_bIsLowerThreshold)
				{
					float fAlong = ValueToAlong(m_dLowerThreshold);
					g.DrawLine(pen, ToPoint(fAlong, fAcrossFirst), ToPoint(fAlong, fAcrossLast));
				}
			}
		}

		private void DrawPlane(Graphics g, bool bShow, double dPosition, Color color, float fAcrossFirst, float fAcrossLast)
		{
			if (!bShow)
			{
				return;
			}
			using (Pen pen = new Pen(color, 2f))
			{
				pen.DashStyle = DashStyle.Dash;
				float fAlong = ValueToAlong(dPosition);
				g.DrawLine(pen, ToPoint(fAlong, fAcrossFirst), ToPoint(fAlong, fAcrossLast));
			}
		}

		/// <summary>
		/// A set edge: a line across the band with a handle at its far end and its caption and
		/// value beside it.
		/// </summary>
		private void DrawEdge(Graphics g, Brush textBrush, bool bSet, double dPosition, string sCaption, float fAcrossFirst, float fAcrossLast)
		{
			if (!bSet)
			{
				return;
			}
			float fAlong = ValueToAlong(dPosition);
			using (Pen pen = new Pen(Color.Navy, 2f))
			{
				g.DrawLine(pen, ToPoint(fAlong, fAcrossFirst), ToPoint(fAlong, fAcrossLast));
			}
			using (Brush handle = new SolidBrush(Color.Navy))
			{
				g.FillPolygon(handle, new PointF[] {
					ToPoint(fAlong, fAcrossLast - 8),
					ToPoint(fAlong - 5, fAcrossLast),
					ToPoint(fAlong + 5, fAcrossLast) });
			}
			string sText = sCaption + " " + FormatValue(dPosition);
			SizeF size = g.MeasureString(sText, Font);
			PointF p = ToPoint(fAlong, fAcrossLast - 10);
			if (IsVertical)
			{
				g.DrawString(sText, Font, textBrush, Math.Max(fAcrossFirst + TrackWidth, p.X - size.Width), p.Y - size.Height);
			}
			else
			{
				g.DrawString(sText, Font, textBrush, Math.Max(0f, Math.Min(ClientRectangle.Width - size.Width, p.X + 3)), p.Y - size.Height);
			}
		}

		/// <summary>
		/// The actuator: a triangle on the track and a line across the band, with its value.
		/// </summary>
		private void DrawActuator(Graphics g, Brush textBrush, float fAcrossFirst, float fAcrossLast)
		{
			float fAlong = ValueToAlong(m_dActuatorPosition);
			using (Pen pen = new Pen(Color.OrangeRed, 1.5f))
			{
				g.DrawLine(pen, ToPoint(fAlong, fAcrossFirst), ToPoint(fAlong, fAcrossLast));
			}
			using (Brush marker = new SolidBrush(Color.OrangeRed))
			{
				g.FillPolygon(marker, new PointF[] {
					ToPoint(fAlong, fAcrossFirst + TrackWidth + 10),
					ToPoint(fAlong - 6, fAcrossFirst),
					ToPoint(fAlong + 6, fAcrossFirst) });
			}
			string sText = FormatValue(m_dActuatorPosition);
			SizeF size = g.MeasureString(sText, Font);
			PointF p = ToPoint(fAlong, fAcrossFirst + TrackWidth + 12);
			if (IsVertical)
			{
				g.DrawString(sText, Font, textBrush, p.X, p.Y - size.Height / 2);
			}
			else
			{
				g.DrawString(sText, Font, textBrush, Math.Max(0f, Math.Min(ClientRectangle.Width - size.Width, p.X - size.Width / 2)), p.Y);
			}
		}

		private void DrawButton(Graphics g, Rectangle rect, string sText, bool bPressed)
		{
			ControlPaint.DrawButton(g, rect, bPressed ? ButtonState.Pushed : ButtonState.Normal);
			if (bPressed)
			{
				using (Brush pressed = new SolidBrush(Color.FromArgb(60, Color.Navy)))
				{
					g.FillRectangle(pressed, rect);
				}
			}
			TextRenderer.DrawText(g, sText, Font, rect, SystemColors.ControlText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
		}

		/// <summary>
		/// 1, 2 or 5 times a power of ten, at least the given rough step.
		/// </summary>
		private static double NiceStep(double dRough)
		{
			if (dRough <= 0 || double.IsNaN(dRough) || double.IsInfinity(dRough))
			{
				return 0;
			}
			double dPower = Math.Pow(10, Math.Floor(Math.Log10(dRough)));
			double dFraction = dRough / dPower;
			double dNice = (dFraction <= 1) ? 1 : (dFraction <= 2) ? 2 : (dFraction <= 5) ? 5 : 10;
			return dNice * dPower;
		}

		/// <summary>
		/// Decimal places a step needs (0.5 needs one, 20 none).
		/// </summary>
		private static int DecimalsOf(double dStep)
		{
			int n = 0;
			while (n < 15 && Math.Abs(dStep * Math.Pow(10, n) - Math.Round(dStep * Math.Pow(10, n))) > 1e-9)
			{
				n++;
			}
			return n;
		}

		#endregion painting

		#region mouse

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button != MouseButtons.Left)
			{
				return;
			}

			if (LeftButtonRectangle.Contains(e.Location))
			{
				ToggleLeftEdge();
				return;
			}
			if (RightButtonRectangle.Contains(e.Location))
			{
				ToggleRightEdge();
				return;
			}

			EDragItem item = HitTest(e.Location);
			if (item == EDragItem.None)
			{
				return;
			}
			m_eDragItem = item;
			m_dDragStartValue = ValueOf(item);
			Capture = true;
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (m_eDragItem == EDragItem.None)
			{
				Cursor = (HitTest(e.Location) != EDragItem.None) ? (IsVertical ? Cursors.SizeNS : Cursors.SizeWE) : Cursors.Default;
				return;
			}

			double dValue = LimitValue(AlongToValue(AlongOf(e.Location)));
			switch (m_eDragItem)
			{
				case EDragItem.Actuator:
					if (dValue != m_dActuatorPosition)
					{
						m_dActuatorPosition = dValue;
						Invalidate();
					}
					break;
				case EDragItem.Left:
					if (dValue != m_dLeftPosition)
					{
						m_dLeftPosition = dValue;
						Invalidate();
						OnEvent(LeftPositionChanged);
					}
					break;
				case EDragItem.Right:
					if (dValue != m_dRightPosition)
					{
						m_dRightPosition = dValue;
						Invalidate();
						OnEvent(RightPositionChanged);
					}
					break;
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			EndDrag();
		}

		protected override void OnMouseCaptureChanged(EventArgs e)
		{
			base.OnMouseCaptureChanged(e);
			EndDrag();
		}

		/// <summary>
		/// Ends a drag; a moved actuator reports its new position now.
		/// </summary>
		private void EndDrag()
		{
			if (m_eDragItem == EDragItem.None)
			{
				return;
			}
			EDragItem item = m_eDragItem;
			m_eDragItem = EDragItem.None;
			Capture = false;
			if (item == EDragItem.Actuator && m_dActuatorPosition != m_dDragStartValue)
			{
				OnEvent(ActuatorPositionChanged);
			}
		}

		/// <summary>
		/// The draggable item under the point: a set edge before the actuator.
		/// </summary>
		private EDragItem HitTest(Point p)
		{
			float fAcrossFirst, fAcrossLast;
			GetAcrossRange(out fAcrossFirst, out fAcrossLast);
			float fAcross = AcrossOf(p);
			if (fAcross < fAcrossFirst - 6 || fAcross > fAcrossLast + 2)
			{
				return EDragItem.None;
			}
			float fAlong = AlongOf(p);
			if (m_bLeftEdge && Math.Abs(fAlong - ValueToAlong(m_dLeftPosition)) <= HitDistance)
			{
				return EDragItem.Left;
			}
			if (m_bRightEdge && Math.Abs(fAlong - ValueToAlong(m_dRightPosition)) <= HitDistance)
			{
				return EDragItem.Right;
			}
			if (Math.Abs(fAlong - ValueToAlong(m_dActuatorPosition)) <= HitDistance + 2)
			{
				return EDragItem.Actuator;
			}
			return EDragItem.None;
		}

		private double ValueOf(EDragItem item)
		{
			switch (item)
			{
				case EDragItem.Left: return m_dLeftPosition;
				case EDragItem.Right: return m_dRightPosition;
				default: return m_dActuatorPosition;
			}
		}

		/// <summary>
		/// A set begin is cleared; an unset begin is set at the actuator position.
		/// </summary>
		private void ToggleLeftEdge()
		{
			m_bLeftEdge = !m_bLeftEdge;
			if (m_bLeftEdge)
			{
				m_dLeftPosition = m_dActuatorPosition;
				OnEvent(LeftPositionChanged);
			}
			Invalidate();
			OnEvent(LeftEdgeChanged);
		}

		/// <summary>
		/// A set end is cleared; an unset end is set at the actuator position.
		/// </summary>
		private void ToggleRightEdge()
		{
			m_bRightEdge = !m_bRightEdge;
			if (m_bRightEdge)
			{
				m_dRightPosition = m_dActuatorPosition;
				OnEvent(RightPositionChanged);
			}
			Invalidate();
			OnEvent(RightEdgeChanged);
		}

		private void OnEvent(EventHandler handler)
		{
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		#endregion mouse
	}
}
