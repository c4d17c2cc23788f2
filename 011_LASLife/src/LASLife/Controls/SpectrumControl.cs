using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using CommonDataStructures;
using VelmeTro.Drawing;
using VelmeTro.General;

namespace LASLife.Controls
{
	/// <summary>
	/// A strip of the spectrum between Minimum and Maximum (wavelengths in Unit, nm by default),
	/// each wavelength drawn in its own colour darkened by DarkColorFactor. On it: the laser lines
	/// (LaserLines, LaserLineWidth pixels wide, lightened by LightColorFactor, with their
	/// wavelengths written above when ShowLaserString is on), the excitation (dashed) and emission
	/// (solid) spectra of the DisplayedDyes, each scaled to the strip height, and, when Ruler is on,
	/// a scale below the strip with a tick every 10 and a label every 50 wavelength units.
	/// Minimum maps to the left edge and Maximum to the right edge of the control.
	/// </summary>
	public class SpectrumControl : Control
	{
		/// <summary>
		/// A dye shown on the strip: its name and its two spectra. The spectra belong to whoever
		/// filled the list; the control only draws them.
		/// </summary>
		public class DyeInfo
		{
			public string NameKey;
			public DataContainerGraph Excitation;
			public DataContainerGraph Emission;
		}

		#region members

		private const int RulerHeight = 18;
		private const int LaserStringHeight = 12;

		private int m_nMinimum = 350;
		private int m_nMaximum = 800;
		private bool m_bRuler = true;
		private bool m_bShowLaserString = true;
		private byte m_LightColorFactor = 100;
		private byte m_DarkColorFactor = 20;
		private int m_nLaserLineWidth = 1;
		private string m_sUnit = "nm";
		private ArrayList m_LaserLines = new ArrayList();
		private List<DyeInfo> m_DisplayedDyes = new List<DyeInfo>();

		#endregion members

		public SpectrumControl()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
			BackColor = LMSColor.GrayWhite;
			Font = new Font("Arial", 7f);
			Size = new Size(300, 90);
		}

		#region properties

		/// <summary>
		/// Wavelength at the left edge.
		/// </summary>
		public int Minimum
		{
			get { return m_nMinimum; }
			set { m_nMinimum = value; Invalidate(); }
		}

		/// <summary>
		/// Wavelength at the right edge.
		/// </summary>
		public int Maximum
		{
			get { return m_nMaximum; }
			set { m_nMaximum = value; Invalidate(); }
		}

		/// <summary>
		/// Shows the scale below the strip.
		/// </summary>
		public bool Ruler
		{
			get { return m_bRuler; }
			set { m_bRuler = value; Invalidate(); }
		}

		/// <summary>
		/// Writes each laser line's wavelength above the strip.
		/// </summary>
		public bool ShowLaserString
		{
			get { return m_bShowLaserString; }
			set { m_bShowLaserString = value; Invalidate(); }
		}

		/// <summary>
		/// How much the laser lines are lightened (added to each colour component).
		/// </summary>
		public byte LightColorFactor
		{
			get { return m_LightColorFactor; }
			set { m_LightColorFactor = value; Invalidate(); }
		}

		/// <summary>
		/// How much the spectrum strip is darkened (taken from each colour component).
		/// </summary>
		public byte DarkColorFactor
		{
			get { return m_DarkColorFactor; }
			set { m_DarkColorFactor = value; Invalidate(); }
		}

		/// <summary>
		/// Width of a laser line in pixels.
		/// </summary>
		public int LaserLineWidth
		{
			get { return m_nLaserLineWidth; }
			set { m_nLaserLineWidth = Math.Max(1, value); Invalidate(); }
		}

		/// <summary>
		/// Unit of the wavelengths, written at the end of the scale.
		/// </summary>
		public string Unit
		{
			get { return m_sUnit; }
			set { m_sUnit = (value == null) ? "" : value; Invalidate(); }
		}

		/// <summary>
		/// The wavelengths of the laser lines (numbers). Callers may hand the same list again after
		/// changing it; every set redraws.
		/// </summary>
		public ArrayList LaserLines
		{
			get { return m_LaserLines; }
			set { m_LaserLines = (value == null) ? new ArrayList() : value; Invalidate(); }
		}

		/// <summary>
		/// The dyes whose spectra are drawn. Every set redraws.
		/// </summary>
		public List<DyeInfo> DisplayedDyes
		{
			get { return m_DisplayedDyes; }
			set { m_DisplayedDyes = (value == null) ? new List<DyeInfo>() : value; Invalidate(); }
		}

		#endregion properties

		#region geometry

		/// <summary>
		/// The rectangle of the coloured strip: below the laser strings, above the ruler.
		/// </summary>
		private Rectangle StripRectangle
		{
			get
			{
				int nTop = m_bShowLaserString ? LaserStringHeight : 0;
				int nBottom = ClientRectangle.Height - (m_bRuler ? RulerHeight : 0);
				return new Rectangle(0, nTop, ClientRectangle.Width, Math.Max(0, nBottom - nTop));
			}
		}

		/// <summary>
		/// x of a wavelength: Minimum at 0, Maximum at the last pixel.
		/// </summary>
		private float WavelengthToX(double dWavelength)
		{
			double dSpan = m_nMaximum - m_nMinimum;
			if (dSpan <= 0)
			{
				return 0f;
			}
			return (float)((dWavelength - m_nMinimum) / dSpan * Math.Max(0, ClientRectangle.Width - 1));
		}

		#endregion geometry

		#region painting

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			Rectangle strip = StripRectangle;
			if (strip.Width <= 0 || m_nMaximum <= m_nMinimum)
			{
				return;
			}

			DrawStrip(g, strip);
			DrawDyes(g, strip);
			DrawLaserLines(g, strip);
			if (m_bRuler)
			{
				DrawRuler(g, strip);
			}
		}

		private void DrawStrip(Graphics g, Rectangle strip)
		{
			float fBand = Math.Max(1f, WavelengthToX(m_nMinimum + 1) - WavelengthToX(m_nMinimum));
			for (int w = m_nMinimum; w < m_nMaximum; w++)
			{
				using (Brush b = new SolidBrush(Draw.getDarkColor(Draw.GetColorFromWaveLength(w), m_DarkColorFactor)))
				{
					g.FillRectangle(b, WavelengthToX(w), strip.Top, fBand + 0.5f, strip.Height);
				}
			}
			using (Pen frame = new Pen(Color.Black))
			{
				g.DrawRectangle(frame, strip.Left, strip.Top, strip.Width - 1, strip.Height - 1);
			}
		}

		private void DrawLaserLines(Graphics g, Rectangle strip)
		{
			foreach (object line in m_LaserLines)
			{
				double dWavelength;
				try
				{
					dWavelength = Convert.ToDouble(line);
				}
				catch (Exception)
				{
					continue;
				}
				if (dWavelength < m_nMinimum || dWavelength > m_nMaximum)
				{
					continue;
				}

				float x = WavelengthToX(dWavelength);
				Color color = Draw.getLightColor(Draw.GetColorFromWaveLength((int)Math.Round(dWavelength)), m_LightColorFactor);
				using (Pen pen = new Pen(color, m_nLaserLineWidth))
				{
					g.DrawLine(pen, x, strip.Top, x, strip.Bottom - 1);
				}

				if (m_bShowLaserString)
				{
					string sText = ((int)Math.Round(dWavelength)).ToString();
					SizeF size = g.MeasureString(sText, Font);
					float xText = Math.Max(0f, Math.Min(ClientRectangle.Width - size.Width, x - size.Width / 2f));
					using (Brush brush = new SolidBrush(ForeColor))
					{
						g.DrawString(sText, Font, brush, xText, Math.Max(0f, strip.Top - size.Height));
					}
				}
			}
		}

		private void DrawDyes(Graphics g, Rectangle strip)
		{
			SmoothingMode oldMode = g.SmoothingMode;
			g.SmoothingMode = SmoothingMode.AntiAlias;
			foreach (DyeInfo dye in m_DisplayedDyes)
			{
				if (dye == null)
				{
					continue;
				}
				PointF peak;
				bool bHasPeak = false;
				if (DrawGraph(g, strip, dye.Excitation, true, out peak))
				{
					bHasPeak = true;
				}
				PointF emissionPeak;
				if (DrawGraph(g, strip, dye.Emission, false, out emissionPeak))
				{
					peak = emissionPeak;
					bHasPeak = true;
				}
				if (bHasPeak && !string.IsNullOrEmpty(dye.NameKey))
				{
					using (Brush brush = new SolidBrush(Color.White))
					{
						SizeF size = g.MeasureString(dye.NameKey, Font);
						float xText = Math.Max(0f, Math.Min(ClientRectangle.Width - size.Width, peak.X - size.Width / 2f));
						g.DrawString(dye.NameKey, Font, brush, xText, Math.Max(strip.Top, peak.Y - size.Height));
					}
				}
			}
			g.SmoothingMode = oldMode;
		}

		/// <summary>
		/// Draws one spectrum scaled so its highest value touches the top of the strip, in the
		/// lightened colour of its peak wavelength; excitation dashed. Gives the peak point; false
		/// when there was nothing to draw.
		/// </summary>
		private bool DrawGraph(Graphics g, Rectangle strip, IGraph graph, bool bDashed, out PointF peak)
		{
			peak = PointF.Empty;
			if (graph == null || graph.Count < 2)
			{
				return false;
			}

			double dMax = 0;
			double dPeakWavelength = 0;
			for (uint i = 0; i < graph.Count; i++)
			{
				PointF p = graph.GetPhysPointFValAt(i);
				if (p.Y > dMax)
				{
					dMax = p.Y;
					dPeakWavelength = p.X;
				}
			}
			if (dMax <= 0)
			{
				return false;
			}

			List<PointF> points = new List<PointF>();
			for (uint i = 0; i < graph.Count; i++)
			{
				PointF p = graph.GetPhysPointFValAt(i);
				if (p.X < m_nMinimum || p.X > m_nMaximum)
				{
					continue;
				}
				float y = (float)(strip.Bottom - 1 - Math.Max(0.0, p.Y) / dMax * (strip.Height - 2));
				points.Add(new PointF(WavelengthToX(p.X), y));
			}
			if (points.Count < 2)
			{
				return false;
			}

			Color color = Draw.getLightColor(Draw.GetColorFromWaveLength((int)Math.Round(dPeakWavelength)), m_LightColorFactor);
			using (Pen pen = new Pen(color, 1.5f))
			{
				if (bDashed)
				{
					pen.DashStyle = DashStyle.Dash;
				}
				g.DrawLines(pen, points.ToArray());
			}
			peak = new PointF(WavelengthToX(dPeakWavelength), strip.Top + 1);
			return true;
		}

		private void DrawRuler(Graphics g, Rectangle strip)
		{
			int nFirst = (int)Math.Ceiling(m_nMinimum / 10.0) * 10;
			using (Pen pen = new Pen(ForeColor))
			using (Brush brush = new SolidBrush(ForeColor))
			{
				int y = strip.Bottom;
				// The unit sits at the right end of the label row; labels that would run into it
				// are left out.
				float fUnitLeft = ClientRectangle.Width;
				if (m_sUnit.Length > 0)
				{
					SizeF unitSize = g.MeasureString(m_sUnit, Font);
					fUnitLeft = ClientRectangle.Width - unitSize.Width;
					g.DrawString(m_sUnit, Font, brush, fUnitLeft, y + 6);
				}
				for (int w = nFirst; w <= m_nMaximum; w += 10)
				{
					float x = WavelengthToX(w);
					bool bMajor = (w % 50) == 0;
					g.DrawLine(pen, x, y, x, y + (bMajor ? 6 : 3));
					if (bMajor)
					{
						string sText = w.ToString();
						SizeF size = g.MeasureString(sText, Font);
						float xText = Math.Max(0f, x - size.Width / 2f);
						if (xText + size.Width <= fUnitLeft)
						{
							g.DrawString(sText, Font, brush, xText, y + 6);
						}
					}
				}
			}
		}

		#endregion painting
	}
}
