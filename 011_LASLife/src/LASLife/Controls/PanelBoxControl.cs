/*
 * Draws a row of equally wide panels, each a round knob with a value label above and a sensitivity
 * label below, on a rounded, shadowed backdrop. CreatePanels builds the items and CalculatePanels
 * lays them out, running again on every resize. Painting and hit testing both read the rectangles
 * and click region stored on each item. A left click on a knob sets SelectedIndex, which updates
 * each item's active flag, repaints and raises SelectedIndexChanged.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.General;
using VelmeTro.Drawing;

namespace LASLife.Controls
{
	/// <summary>
	/// Per-panel state. The rectangles and click region are written by CalculatePanels and read by
	/// painting and the mouse handlers.
	/// </summary>
	public class PanelBoxItem
	{
		public string m_Value;
		public string m_Sensitivity;
		public bool m_Active;
		public bool m_Enabled;
		public int m_Index;
		public bool m_MouseOver;

		public Rectangle m_RectKnob;
		public Rectangle m_LabelValue;
		public Rectangle m_LabelSensitivity;
		/// <summary>
		/// Knob ellipse as a region, used for click and hover hit testing; a new one is built on
		/// each layout.
		/// </summary>
		public Region m_RegionClick;
	}

	public class PanelBoxControl : Control
	{
        public event System.EventHandler SelectedIndexChanged;

        public PanelBoxControl()
		{
			ResizeRedraw = true;

			SetStyle(ControlStyles.UserPaint
				| ControlStyles.AllPaintingInWmPaint
				| ControlStyles.DoubleBuffer, true);

			SetStyle(ControlStyles.SupportsTransparentBackColor, true);

			m_PanelList = new System.Collections.ArrayList();

			Font = FontHelper.GetUnivers57Font(8.0f, FontStyle.Regular);

			CreatePanels();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);

			Graphics g = e.Graphics;

			// smoothing mode
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

			Rectangle r = this.ClientRectangle;
			r.Inflate(-4, -4);
			// The backdrop is inset 4 px, and nothing at all is painted while the inset area is 50
			// px or less in either dimension.
			if (r.Width > 50 && r.Height > 50)
			{
				System.Drawing.Drawing2D.GraphicsPath path = Regions.PathOfRoundedRect(r, new Size(8, 8));
				Shadow s = new Shadow(path, Shadow.ShadowStyle.OutBottomRight);
				s.DarkOffset = 2f;
				s.LightOffset = 4f;
				s.Enabled = this.Enabled;
				s.Render(g);

				Brush pnlBackBrush = new SolidBrush(LMSColor.GrayWhite);
				g.FillPath(pnlBackBrush, path);
				g.DrawPath(new Pen(Color.White, 2), path);

				foreach (PanelBoxItem panel in m_PanelList)
				{
					Color controlColor = LMSColor.BlackBlue;
					Font drawingFont = this.Font;

					// The selected panel gets a coral red knob and a larger bold font for both
					// labels.
					if (panel.m_Active)
					{
						controlColor = LMSColor.CoralRed;
						drawingFont = FontHelper.GetUniversB67Font(9f, FontStyle.Regular);
					}

					Brush b = new SolidBrush(controlColor);

					System.Drawing.Drawing2D.GraphicsPath pathEllipse = new System.Drawing.Drawing2D.GraphicsPath();
					pathEllipse.AddEllipse(panel.m_RectKnob);

					Shadow knobShadow = new Shadow(pathEllipse, Shadow.ShadowStyle.OutBottomRight);
					knobShadow.Enabled = this.Enabled;
					knobShadow.Render(g);

					g.FillEllipse(b, panel.m_RectKnob);

					Pen p = new Pen(Color.White, 2);
					g.DrawEllipse(p, panel.m_RectKnob);

					Draw.CenterString(g, panel.m_Value, LMSColor.BlackBlue, drawingFont, panel.m_LabelValue);
					Draw.CenterString(g, panel.m_Sensitivity, LMSColor.BlackBlue, drawingFont, panel.m_LabelSensitivity);

					b.Dispose();
					p.Dispose();
				}
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp (e);

			if (e.Button == MouseButtons.Left)
			{
				// The loop does not stop at a hit, so if knobs overlapped, the last matching item
				// would be selected.
				foreach (PanelBoxItem panel in m_PanelList)
				{
					if (panel.m_RegionClick.IsVisible(new Point(e.X, e.Y)))
						this.SelectedIndex = panel.m_Index;
				}
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove (e);

			bool bMouseOverPanel = false;

			foreach (PanelBoxItem panel in m_PanelList)
			{
				if (panel.m_RegionClick.IsVisible(new Point(e.X, e.Y)))
					bMouseOverPanel = true;
			}

			if (bMouseOverPanel == true)
				Cursor = Cursors.Hand;
			else
				Cursor = Cursors.Default;
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);

			this.CalculatePanels();

			// Update after Invalidate repaints at once rather than waiting for the next paint
			// message.
			Invalidate();
			Update();
		}

		private void CalculatePanels()
		{
			if (this.m_PanelCount == 0)
				return;

			// Integer division, so leftover pixels stay unused at the right edge: width 605 with 6
			// panels gives w = 100.
			int w = Width / m_PanelCount;

			int nPos = 0;
			foreach (PanelBoxItem panel in m_PanelList)
			{
				// Knob diameter is two thirds of the height, capped at w - 50. With Height 90 and
				// w 100: 60, capped to 50, margin 50, so the knob sits at x = 100n + 25, y = 20,
				// size 50.
				int cysmall = (int) Height / 3 * 2;
				cysmall = Math.Min(cysmall, w - 50);
				int margin = Math.Max((w - cysmall), 50);

				// The 10 px minimum applies only to the size; the position still uses the uncapped
				// diameter.
				panel.m_RectKnob = new Rectangle(w * nPos + (margin / 2), (Height - cysmall) / 2, Math.Max(10, cysmall), Math.Max(10, cysmall));

				System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();
				gp.AddEllipse(panel.m_RectKnob);
				panel.m_RegionClick = new Region(gp);

				panel.m_LabelValue = new Rectangle(w * nPos + 1, 1, w - 2, panel.m_RectKnob.Top - 2);
				// The sensitivity label spans the column below the knob with a 1 px inset.
				panel.m_LabelSensitivity = new Rectangle(w * nPos + 1, panel.m_RectKnob.Bottom + 1, w - 2, this.Height - panel.m_RectKnob.Bottom + 2);

				nPos++;
			}
		}

		private void CreatePanels()
		{
			if (this.m_PanelCount == 0)
				return;

			this.m_PanelList.Clear();

			for (int i = 0; i < this.m_PanelCount; i++)
			{
				PanelBoxItem panel = new PanelBoxItem();

				panel.m_Index = i;
				// The initial active flag follows the current SelectedIndex, so a rebuild keeps
				// the selection.
				panel.m_Active = (i == this.m_SelectedIndex);
				panel.m_MouseOver = false;
				panel.m_Enabled = true;

				this.m_PanelList.Add(panel);
			}

			this.CalculatePanels();
		}

		public int PanelCount
		{
			get
			{
				return this.m_PanelCount;
			}
			set
			{
				// Rebuilding replaces every item, which drops any value and sensitivity text set
				// earlier.
				if (this.m_PanelCount != value)
				{
					m_PanelCount = value;
					this.CreatePanels();
					this.Invalidate();
					this.Update();
				}
			}
		}

		public int SelectedIndex
		{
			get
			{
				return this.m_SelectedIndex;
			}
			set
			{
				// Assigning the current value does nothing and raises no event; the event fires
				// only after the repaint.
				if (m_SelectedIndex != value)
				{
					this.m_SelectedIndex = value;

					foreach (PanelBoxItem panel in m_PanelList)
					{
						if (panel.m_Index == m_SelectedIndex)
							panel.m_Active = true;
						else
							panel.m_Active = false;
					}

					Invalidate();
					Update();

					if (SelectedIndexChanged != null)
						SelectedIndexChanged(this, new System.EventArgs());
				}
			}
		}

        /// <summary>
        /// Finds the item by index and repaints only its value label. An index with no item is
        /// ignored.
        /// </summary>
        public void SetValueText(int nIndex, string text)
		{
			foreach (PanelBoxItem panel in m_PanelList)
			{
				if (panel.m_Index == nIndex)
				{
					panel.m_Value = text;
					Invalidate(panel.m_LabelValue);
					Update();
					break;
				}
			}
		}

		public void SetSensitivityText(int nIndex, string text)
		{
			foreach (PanelBoxItem panel in m_PanelList)
			{
				if (panel.m_Index == nIndex)
				{
					panel.m_Sensitivity = text;
					Invalidate(panel.m_LabelSensitivity);
					Update();
					break;
				}
			}
		}

		/// <summary>
		/// Field initializers run before the constructor body, so CreatePanels in the constructor
		/// builds six panels with the first one selected.
		/// </summary>
		private int m_PanelCount = 6;
		private int m_SelectedIndex = 0;
		private System.Collections.ArrayList m_PanelList;
	}
}
