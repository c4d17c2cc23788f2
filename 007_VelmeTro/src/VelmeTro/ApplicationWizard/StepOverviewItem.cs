/*
 * A self-painted entry for the wizard overview. It draws a red circle holding the step number and,
 * optionally, the step image, and it hosts a title label and a description label in the column to
 * their right. CalculatePositions sizes that column; it runs at construction, on every resize and
 * whenever the image changes. The step number is painted rather than placed in a label, so
 * changing it only invalidates.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.General;
using VelmeTro.GUI;

namespace VelmeTro.ApplicationWizard
{
	/// <summary>
	/// One entry of the wizard's overview page: the step number in a circle, the step's image,
	/// and its title with the description below.
	/// </summary>
	[ToolboxItem(false)]
	public class StepOverviewItem : UserControl
	{
		#region Attributes
		/// <summary>
		/// Diameter of the number circle in pixels. The image and the text column start 10 pixels
		/// beyond it.
		/// </summary>
		private const int	m_nCircle = 28;
		private int			m_nStepNumber = 0;
		private Image		m_StepImage = null;
		private LMSLabel	m_Title;
		private LMSLabel	m_Description;
		#endregion

		#region Construction
		public StepOverviewItem()
		{
			// With these styles the control paints its whole surface itself, through a back
			// buffer, so drawing does not flicker.
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			m_Title = new LMSLabel();
			m_Title.Font = FontHelper.GetUniversB67Font(9, FontStyle.Bold);
			m_Title.TextAlign = ContentAlignment.MiddleLeft;
			m_Description = new LMSLabel();
			m_Description.TextAlign = ContentAlignment.TopLeft;
			this.Controls.Add(m_Title);
			this.Controls.Add(m_Description);
			// Runs with the initial client size. The Math.Max guards keep widths and heights from
			// going negative while the control is still tiny.
			CalculatePositions();
		}
		#endregion

		#region Layout and painting
		/// <summary>
		/// Places title and description right of the number circle and the image, sized to the
		/// entry.
		/// </summary>
		public void CalculatePositions()
		{
			// Worked example: with a 32-pixel-wide image, nLeft = 28 + 10 + 32 + 10 = 80. In a
			// 200-pixel-wide entry the labels then get 120 pixels of width.
			int nLeft = m_nCircle + 10;
			if (m_StepImage != null)
				nLeft += m_StepImage.Width + 10;
			int nWidth = Math.Max(0, this.ClientSize.Width - nLeft);
			// The title takes one line of its bold font plus 4 pixels. The description gets all
			// the remaining height below it.
			int nTitleHeight = (int)m_Title.Font.GetHeight() + 4;
			m_Title.Bounds = new Rectangle(nLeft, 0, nWidth, nTitleHeight);
			m_Description.Bounds = new Rectangle(nLeft, nTitleHeight, nWidth, Math.Max(0, this.ClientSize.Height - nTitleHeight));
			this.Invalidate();
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			CalculatePositions();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			LMSColor colors = new LMSColor(this.Enabled);
			using (Brush back = new SolidBrush(this.BackColor))
			{
				g.FillRectangle(back, this.ClientRectangle);
			}
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			// The circle sits 1 pixel in from the top-left corner and shares its rectangle with
			// the number, which is centered in both directions.
			Rectangle rCircle = new Rectangle(1, 1, m_nCircle, m_nCircle);
			using (Brush circle = new SolidBrush(colors.GetCoralRed()))
			using (Brush text = new SolidBrush(colors.GetWhite()))
			using (StringFormat sf = new StringFormat())
			{
				sf.Alignment = StringAlignment.Center;
				sf.LineAlignment = StringAlignment.Center;
				g.FillEllipse(circle, rCircle);
				g.DrawString(m_nStepNumber.ToString(), this.Font, text, rCircle, sf);
			}
			if (m_StepImage != null)
				g.DrawImage(m_StepImage, m_nCircle + 10, 0, m_StepImage.Width, m_StepImage.Height);
		}
		#endregion

		#region Properties
		/// <summary>The number shown in the circle.</summary>
		public int StepNumber
		{
			get { return m_nStepNumber; }
			// Invalidate is needed because the number exists only in OnPaint; no layout change is
			// involved.
			set { m_nStepNumber = value; this.Invalidate(); }
		}

		public string Title
		{
			get { return m_Title.Text; }
			set { m_Title.Text = value; }
		}

		public string Description
		{
			get { return m_Description.Text; }
			set { m_Description.Text = value; }
		}

		/// <summary>The picture of the step, shown between number and text.</summary>
		public Image StepImage
		{
			get { return m_StepImage; }
			// A new image, or null, moves the text column, so the labels are positioned again.
			set { m_StepImage = value; CalculatePositions(); }
		}
		#endregion
	}
}
