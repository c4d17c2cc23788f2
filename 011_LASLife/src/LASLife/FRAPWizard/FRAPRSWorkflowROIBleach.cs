/*
 * Shows a fixed panel: a bold heading above three numbered instruction labels, with a downward
 * arrow between each pair of steps. It has no input and no events. Two static factories build each
 * label and arrow, so InitializeComponent only gives positions, sizes and texts.
 */
using System.Drawing;
using System.Windows.Forms;

using LASLife.Controls;
using ArrowDirection = LASLife.Controls.ArrowDirection;
using VelmeTro.GUI;
using VelmeTro.General;

namespace LASLife.FRAPWizard
{
	/// <summary>
	/// Wizard step describing how to define the bleach ROIs when the scanner bleaches without
	/// zooming in (the resonant scanner): the ROIs are bleached in the scanned field, so only
	/// their positions and the bleach lasers are set.
	/// </summary>
	public class FRAPRSWorkflowROIBleach : RALVONOPanel
	{
		private LMSLabel lmsLabel1;
		private LMSLabel lmsLabel2;
		private ArrowControl arrowControl1;
		private LMSLabel lmsLabel3;
		private ArrowControl arrowControl2;
		private LMSLabel lmsLabel4;

		public FRAPRSWorkflowROIBleach()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.lmsLabel1 = NewLabel(0, 13, 390, 40, 12F, FontStyle.Bold, "Define setting for each Bleach-ROI");
			this.lmsLabel2 = NewLabel(29, 72, 338, 40, 11.25F, FontStyle.Regular, "1. Define the positions of the Bleach-ROI in the Viewer Tool");
			this.arrowControl1 = NewArrow(186, 122);
			this.lmsLabel3 = NewLabel(29, 182, 338, 40, 11.25F, FontStyle.Regular, "2. Select the laser lines and their intensities for bleaching");
			this.arrowControl2 = NewArrow(186, 232);
			this.lmsLabel4 = NewLabel(29, 292, 338, 40, 11.25F, FontStyle.Regular, "3. Continue with the time course of the experiment");

			this.SuspendLayout();
			this.Controls.AddRange(new Control[] { lmsLabel1, lmsLabel2, arrowControl1, lmsLabel3, arrowControl2, lmsLabel4 });
			this.Name = "FRAPRSWorkflowROIBleach";
			this.Size = new Size(400, 350);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Labels are anchored left and right, so they widen with the panel and keep their text
		/// centred; the font name comes from FontHelper.
		/// </summary>
		private static LMSLabel NewLabel(int x, int y, int width, int height, float size, FontStyle style, string text)
		{
			LMSLabel label = new LMSLabel();
			label.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			label.Font = new Font(FontHelper.FontName, size, style, GraphicsUnit.Point, 0);
			label.Location = new Point(x, y);
			label.Size = new Size(width, height);
			label.Text = text;
			label.TextAlign = ContentAlignment.MiddleCenter;
			return label;
		}

		/// <summary>
		/// Anchored only to the top, an arrow keeps its place relative to the horizontal centre
		/// when the panel is resized; at x 186 with width 28 its middle is at 200, half the 400
		/// wide panel.
		/// </summary>
		private static ArrowControl NewArrow(int x, int y)
		{
			ArrowControl arrow = new ArrowControl();
			arrow.Anchor = AnchorStyles.Top;
			arrow.Direction = ArrowDirection.Bottom;
			arrow.Location = new Point(x, y);
			arrow.Offset = 12;
			arrow.Size = new Size(28, 50);
			return arrow;
		}
	}
}
